/*
 * Holds one token of a parsed formula: a number, the variable operand, an open bracket, a function
 * or a binary operation, with the priority the parser compares when it reorders tokens into
 * postfix order. Only the constructors set fields, so a token never changes once made.
 */
using System;

namespace MoveGraphLibrary
{
    public class Elem
    {
        ElemType type;
        double   fVal;
        Operation oper;
        FuncName name;
        Priority priority;

        public Elem()
        {
            type = ElemType.Operand;
        }

        /// <summary>
        /// Only '(' and 'x'/'X' set a type here; any other character leaves type at its default
        /// enum value.
        /// </summary>
        public Elem(char ch)
        {
            if (ch == '(')
            {
                type = ElemType.OpenBracket;
            }
            else if (ch == 'x' || ch == 'X')
            {
                type = ElemType.Operand;
            }
        }
        
        public Elem(double valNew)
        {
            type = ElemType.Number;
            fVal = valNew;
        }

        public Elem(FuncName funcName, Priority prior)
        {
            type = ElemType.Function;
            name = funcName;
            priority = prior;
        }

        public Elem(Operation operNew, Priority prior)
        {
            type = ElemType.Operation;
            oper = operNew;
            priority = prior;
        }

        public ElemType Type   {get{ return type;}}
        /// <summary>
        /// Tokens that are not numbers report 0.0.
        /// </summary>
        public double Value    {get{if (type == ElemType.Number) return fVal; else return 0.0;}}
        public FuncName Name    {get{ return name;}}
        public Operation Operation {get{ return oper;}}
        public Priority Priority {get{return priority;}}
    }
}
