namespace MoveGraphLibrary
{
    /// <summary>
    /// Kind of a token of a formula (Elem); Nothing and CloseBracket only tell what was read last.
    /// </summary>
    public enum ElemType
    {
        Nothing, Number, Operand, Function, Operation, OpenBracket, CloseBracket
    }

    /// <summary>
    /// Binary operations of a formula; Degree is the power.
    /// </summary>
    public enum Operation
    {
        Plus, Minus, Multiply, Divide, Degree
    }

    /// <summary>
    /// Functions in the order of their names in FunctionInterpreter.Analyse; UnaryMinus is the last.
    /// </summary>
    public enum FuncName
    {
        Sin, Cos, Tg,
        Sh, Ch, Th,
        Ln, Lg, Exp,
        Sqrt, Mod,
        Arcsin, Arccos, Arctg,
        UnaryMinus
    }

    /// <summary>
    /// Priorities of the operations, from the lowest; a function is applied first.
    /// </summary>
    public enum Priority
    {
        Plus, Mult, Degr, UnMinus, Func
    }
}
