namespace MoveGraphLibrary
{
    /// <summary>
    /// Kind of an element of an ElasticGroup.
    /// </summary>
    public enum ElementType_ElasticGroup
    {
        SolitaryControl, CommentedControl, CommentedControlLTP, DominantControl, Group
    }
}
