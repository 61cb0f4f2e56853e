namespace ElasticGroups
{
    /// <summary>
    /// Views of the group of 12 number buttons, as the sketches of Form_BtnsPlacement_Numbers show
    /// them; Arbitrary: the buttons stand where the user put them.
    /// </summary>
    public enum Calculator_DigitsGroupView
    {
        I, II, III, IV, V, VI, VII, VIII, IX, X, XI, XII, XIII, XIV, Arbitrary
    }

    /// <summary>
    /// Views of the group of 8 function buttons, as the sketches of Form_BtnsPlacement_Functions
    /// show them; Arbitrary: the buttons stand where the user put them.
    /// </summary>
    public enum Calculator_FunctionsGroupView
    {
        View0, View1, View2, View3, View4, View5, Arbitrary
    }
}
