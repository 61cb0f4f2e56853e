/*
 * Turns a one-variable formula string into a postfix token list and evaluates that list for a
 * given argument. Analyse first checks bracket balance. It then scans the text once, sending
 * numbers and the variable straight to the output list and holding brackets, functions and
 * operations on a stack until priority or a closing bracket releases them. Any break in the
 * grammar stops it with an error code and a position. Calculate walks the produced list with a
 * stack of doubles and returns false on stack underflow or out-of-domain input, and
 * GetErrorMessage turns Analyse's codes into text. A caller therefore runs Analyse once and
 * Calculate for each argument.
 */
using System;
using System.Collections.Generic;

namespace MoveGraphLibrary
{
    public static class FunctionInterpreter
    {
        /// <summary>
        /// Codes written to iError by Analyse, where -1 means no error; GetErrorMessage must stay
        /// in step with these values.
        /// </summary>
        const int
            errPreRightBr        = 0,
            errNumbOfRBr         = 1,
            errOpnedLeftBr       = 2,
            errForbidnClsBr      = 3,
            errLostOperand       = 4,
            errLostOprndBeforeOp = 5,
            errExpctLBrFunc      = 6,
            errBadOprndEnv       = 7,
            errBadNumber         = 8,
            errBadNumberEnv      = 9,
            errUndefFunction     = 10,
            errBadFunctionEnv    = 11,
            errEnding            = 12;

        /// <summary>
        /// Any code outside 0..12, including the -1 left by a successful Analyse, maps to an empty
        /// string.
        /// </summary>
        public static string GetErrorMessage(int iError)
        {
            switch (iError)
            {
                case errPreRightBr:
                    return "Error with brackets -  ) before (";
                case errNumbOfRBr:
                    return "Number of  (  more than number of   )";
                case errOpnedLeftBr:
                    return "Bad place for  (";
                case errForbidnClsBr:
                    return "Bad place for  )";
                case errLostOperand:
                    return "Missing operand or  (  before this minus";
                case errLostOprndBeforeOp:
                    return "Lost operand before the operation";
                case errExpctLBrFunc:
                    return "Missing  (  before argument of function";
                case errBadOprndEnv:
                    return "Bad environment for operand";
                case errBadNumber:
                    return "Error in number";
                case errBadNumberEnv:
                    return "Bad place for number";
                case errUndefFunction:
                    return "Undefined function";
                case errBadFunctionEnv:
                    return "Bad place for function";
                case errEnding:
                    return "Missing operand at the end";
                default:
                    return "";
            }
        }

        /// <summary>
        /// On success returns true, points liem at the new postfix list and leaves iError and
        /// kErrPlace at -1. On failure returns false with a code from the constants above and the
        /// character index where the problem was found, or -1 when no single place applies. The
        /// caller's list is cleared first, so it is empty after a failure, and liem must not be
        /// null. strIn must not be null either, since its length is read at once.
        /// </summary>
        public static bool Analyse(string strIn, ref List<Elem> liem, out int iError, out int kErrPlace)
        {
            // The order of names must match the FuncName enum, since a match at index i becomes
            // (FuncName)i. Names are tried as case-insensitive prefixes in this order, and the
            // search loop stops before the last entry, so that entry is never compared with the
            // text.
            string[] asFunct = new string[]
            {
                "sin",     "cos",    "tg",
                "sh",      "ch",     "th",
                "ln",      "lg",     "exp",
                "sqrt",    "mod",
                "arcsin",  "arccos", "arctg",
                "-"
            };

            int l = strIn.Length;
            // Type of the last token read, which decides what may come next. Nothing means no
            // token yet, so a formula may start with a number, the variable, a function, '(' or a
            // unary minus.
            ElemType etype = ElemType.Nothing;

            liem.Clear();
            iError = -1;
            kErrPlace = -1;

            // OutStack collects the postfix output; VrmVal holds pending brackets, functions and
            // operations.
            List<Elem> OutStack = new List<Elem>();
            OutStack.Clear();
            Stack<Elem> VrmVal = new Stack<Elem>();
            VrmVal.Clear();

            int i, j;
            char ch;

            //_____________ Проверка баланса скобок ______________
            int iOpBr = 0;
            // Running count of open brackets. A negative count means ')' came before its '(', so
            // "(x))" fails at index 3 with errPreRightBr. A nonzero count at the end, as in
            // "((x)", fails with errNumbOfRBr and place -1. This pass also guarantees that every
            // ')' met below finds a '(' on the stack.
            for (j = 0; j < l; j++)
            {
                ch = strIn[j];
            
                if (ch == Auxi_Convert.OpenBracket)
                {
                    iOpBr++;
                }
                else if (ch == Auxi_Convert.CloseBracket)
                {
                    iOpBr--;
                    if (iOpBr < 0)
                    {
                        kErrPlace = j;
                        iError = errPreRightBr;
                        return false;
                    }
                }
            }
            if (iOpBr != 0)
            {
                kErrPlace = -1;
                iError = errNumbOfRBr;
                return false;
            }

            //_____________ Формирование польской записи _____________


            for (j = 0; j < l; )
            {
                // j advances inside each branch by the number of characters consumed, so every
                // branch that does not return must move j.
                ch = strIn[j];
                switch (ch)
                {
                    // Whitespace is skipped without changing etype, so "2 * x" parses like "2*x".
                    case ' ':
                    case '\t':
                    case '\n':
                    case '\r':
                        j += 1;
                        break;

                    //________________ Открывающая скобка ______________
                    case Auxi_Convert.OpenBracket:
                        // '(' may open the formula or follow a function, another '(' or an
                        // operation. After a number, the variable or ')' it is rejected, so "2(x)"
                        // is an error.
                        switch (etype)
                        {
                            case ElemType.Function:
                            case ElemType.OpenBracket:
                            case ElemType.Operation:
                            case ElemType.Nothing:
                                Elem elemLBr = new Elem(Auxi_Convert.OpenBracket);
                                VrmVal.Push(elemLBr);
                                j += 1;
                                etype = ElemType.OpenBracket;
                                break;
                            default:
                                kErrPlace = j;
                                iError = errOpnedLeftBr;
                                return false;
                        }
                        break;
                    //_________________ Закрывающая скобка  _____________
                    case Auxi_Convert.CloseBracket:
                        switch (etype)
                        {
                            case ElemType.Number:
                            case ElemType.Operand:
                            case ElemType.CloseBracket:
                               {
                                   // Pops into the output until the matching '(', which is
                                   // dropped. The operator loops never pop a '(', so the one
                                   // counted by the bracket pass is still there. A function pushed
                                   // before that '(' stays on the stack until a later operator or
                                   // the end of input releases it.
                                   Elem el = VrmVal.Pop();
                                   while (el.Type != ElemType.OpenBracket)
                                   {
                                       OutStack.Add(el);
                                       el = VrmVal.Pop();
                                   }
                               } j += 1;
                                etype = ElemType.CloseBracket;
                                break;
                            default:
                                kErrPlace = j;
                                iError = errForbidnClsBr;
                                return false;
                        }
                        break;
                    //________ Символ минус - унарный или бинарный _____
                    case '-':
                        // Minus is unary at the start or after '(' and binary after a value or
                        // ')'. After a function or another operation it fails, so "2*-x" must be
                        // written "2*(-x)".
                        switch (etype)
                        {
                            case ElemType.OpenBracket:
                            case ElemType.Nothing:
                            {
                                // Unary minus is stored as a function and sets etype to Function,
                                // but the value checks below let it be followed directly by a
                                // value, so "-x" needs no brackets.
                                Elem elemUMin = new Elem(FuncName.UnaryMinus, Priority.UnMinus);
                                VrmVal.Push(elemUMin);
                                etype = ElemType.Function;
                            }
                            break;
                            case ElemType.Number:
                            case ElemType.Operand:
                            case ElemType.CloseBracket:
                                // Binary minus releases every pending function and operation down
                                // to the nearest '(' whatever their priority, so "x-2-3" becomes x
                                // 2 - 3 - and groups left to right.
                                while (VrmVal.Count > 0 && VrmVal.Peek().Type != ElemType.OpenBracket)
                                {
                                    OutStack.Add(VrmVal.Pop());
                                }
                                Elem elemMin = new Elem(Operation.Minus, Priority.Plus);
                                VrmVal.Push(elemMin);
                                etype = ElemType.Operation;
                                break;
                            case ElemType.Function:
                            case ElemType.Operation:
                                kErrPlace = j;
                                iError = errLostOperand;
                                return false;
                        }
                        j += 1;
                        break;
                    //________ Символ операции: * / ^ + -  _____________
                    case '*':
                    case '/':
                    case '^':
                    case '+':
                        switch (etype)
                        {
                            case ElemType.Number:
                            case ElemType.Operand:
                            case ElemType.CloseBracket:
                            {
                                Operation operCurr;
                                Priority priorCurr;
                                switch (ch)
                                {
                                    case '*':
                                        operCurr = Operation.Multiply;
                                        priorCurr = Priority.Mult;
                                        break;
                                    case '/':
                                        operCurr = Operation.Divide;
                                        priorCurr = Priority.Mult;
                                        break;
                                    case '^':
                                        operCurr = Operation.Degree;
                                        priorCurr = Priority.Degr;
                                        break;
                                    default:
                                        operCurr = Operation.Plus;
                                        priorCurr = Priority.Plus;
                                        break;
                                }

                                // Releases every pending function, and every operation whose
                                // priority is not lower than the new one, stopping at '('. Equal
                                // priorities therefore group left to right: "x/2*3" gives x 2 / 3
                                // *, and "2^3^2" gives 2 3 ^ 2 ^, that is (2^3)^2. Because
                                // functions are always released first, "-x^2" gives x, unary
                                // minus, 2, ^, that is (-x)^2.
                                while (VrmVal.Count > 0 && (VrmVal.Peek().Type == ElemType.Function ||
                                        VrmVal.Peek().Type == ElemType.Operation &&
                                        VrmVal.Peek().Priority >= priorCurr))
                                {
                                    Elem el = VrmVal.Pop();
                                    OutStack.Add(el);
                                }
                                Elem elem = new Elem(operCurr, priorCurr);
                                VrmVal.Push(elem);
                            }
                            j += 1;
                            etype = ElemType.Operation;
                            break;

                            default:
                                kErrPlace = j;
                                iError = errLostOprndBeforeOp;
                                return false;
                        }
                        break;

                    default:
                        // Letters x, r and p in either case all stand for the single variable.
                        // Each becomes the same Operand token and receives the same argument in
                        // Calculate.
                        if (ch == 'x' || ch == 'X' || ch == 'r' || ch == 'R' || ch == 'p' || ch == 'P')
                        {
                            // A named function must be followed by '(', so "sin x" fails here.
                            // Only the unary minus, also typed Function, may take a value
                            // directly.
                            if (etype == ElemType.Function && VrmVal.Count > 0 && VrmVal.Peek().Priority != Priority.UnMinus)
                            {
                                // аргумент функции должен быть в скобках
                                kErrPlace = j;
                                iError = errExpctLBrFunc;
                                return false;
                            }

                            // A value may not follow another value or ')', so "2x" and "(x)x" fail
                            // with errBadOprndEnv.
                            switch (etype)
                            {
                                case ElemType.Function:
                                case ElemType.Operation:
                                case ElemType.OpenBracket:
                                case ElemType.Nothing:
                                    Elem elem = new Elem();
                                    OutStack.Add(elem);
                                    j += 1;
                                    etype = ElemType.Operand;
                                    break;
                                default:
                                    kErrPlace = j;
                                    iError = errBadOprndEnv;
                                    return false;
                            }
                        }
                        else if (ch >= '0' && ch <= '9')
                        {
                            if (etype == ElemType.Function && VrmVal.Count > 0 && VrmVal.Peek().Priority != Priority.UnMinus)
                            {
                                // аргумент функции должен быть в скобках
                                kErrPlace = j;
                                iError = errExpctLBrFunc;
                                return false;
                            }

                            switch (etype)
                            {
                                case ElemType.Function:
                                case ElemType.Operation:
                                case ElemType.OpenBracket:
                                case ElemType.Nothing:
                                    double val = 0.0;
                                    // GetDouble's return is used as the count of characters it
                                    // read, and zero is treated as a failed parse; j then jumps
                                    // past the whole number.
                                    i = Auxi_Convert.GetDouble(strIn, j, ref val);
                                    if (i == 0)
                                    {
                                        kErrPlace = j;
                                        iError = errBadNumber;
                                        return false;
                                    }
                                    Elem elem;
                                    elem = new Elem(val);
                                    OutStack.Add(elem);
                                    j += i;
                                    etype = ElemType.Number;
                                    break;
                                // A number right after a value or ')', as in "x2", fails here.
                                default:
                                    kErrPlace = j;
                                    iError = errBadNumberEnv;
                                    return false;
                            }
                        }
                        else // Предполагается, что это функция
                        {
                            if (etype == ElemType.Function && VrmVal.Count > 0 && VrmVal.Peek().Priority != Priority.UnMinus)
                            {
                                // аргумент функции должен быть в скобках
                                kErrPlace = j;
                                iError = errExpctLBrFunc;
                                return false;
                            }
                            switch (etype)
                            {
                                case ElemType.Function:
                                case ElemType.Operation:
                                case ElemType.OpenBracket:
                                case ElemType.Nothing:
                                    // Tries each name at position j. On a match the function is
                                    // pushed and j skips its length, so "SIN(x)" matches "sin" and
                                    // j advances by 3. If the loop runs to iMax - 1, nothing
                                    // matched, which covers any stray character such as "y" or
                                    // "$".
                                    int iMax = asFunct.Length;
                                    for (i = 0; i < iMax - 1; i++)
                                    {
                                        int iLen = asFunct[i].Length;
                                        if (String.Compare(strIn, j, asFunct[i], 0, iLen, true) == 0)
                                        {
                                            Elem elem = new Elem((FuncName)i, Priority.Func);
                                            VrmVal.Push(elem);
                                            j += iLen;
                                            etype = ElemType.Function;
                                            break;
                                        }
                                    }
                                    if (i == iMax - 1)
                                    {
                                        kErrPlace = j;
                                        iError = errUndefFunction;
                                        return false;
                                    }
                                    break;
                                default:
                                    kErrPlace = j;
                                    iError = errBadFunctionEnv;
                                    return false;
                            }
                        }
                        break;
                }
            }
            // A formula ending in a function or an operation, such as "x+" or "sin", lacks its
            // last operand. An empty or all-blank string passes with etype Nothing and yields an
            // empty list.
            if (etype == ElemType.Function || etype == ElemType.Operation)
            {
                kErrPlace = -1;
                iError = errEnding;
                return false;
            }
            // Pending operations and functions are flushed in stack order, so the most recently
            // pushed one is applied first.
            while (VrmVal.Count > 0)
            {
                Elem el = VrmVal.Pop();
                OutStack.Add(el);
            }

            // liem now refers to the new list, not the one the caller passed in.
            liem = OutStack;
            return true;
        }

        //_________ Вычисление польской записи для фиксированного аргумента ______
        public static bool Calculate(List<Elem> PolishForm, double fArg, ref double fVal)
        {
            // Values are pushed, a function pops one value and pushes its result, and an operation
            // pops two. Returns true and sets fVal only when exactly one value remains. Underflow,
            // a domain error or leftover values return false and leave fVal untouched, and an
            // empty list also returns false. Example: "(x+1)/2" parses to x 1 + 2 /, and with fArg
            // = 3 the stack goes 3, 1 → 4, then 4, 2 → 2.
            Stack<double> stackDouble = new Stack<double>();
            int i;
            int iMax = PolishForm.Count;
            // Arguments larger in magnitude than dblMaxSin make sin, cos and tg fail, and those
            // larger than dblMaxSh make sh and ch fail.
            double dblMaxSin = 2.1e9;
            double dblMaxSh = 710.0;
            Elem elem;
            double x;
            double y;
            for (i = 0; i < iMax; i++)
            {
                elem = PolishForm[i];
                switch (elem.Type)
                {
                    case ElemType.Number:
                        stackDouble.Push(elem.Value);
                        break;
                    case ElemType.Operand:
                        stackDouble.Push(fArg);
                        break;
                    case ElemType.Function:
                        // A function with no value on the stack means the list is malformed.
                        if (stackDouble.Count > 0)
                        {
                            x = stackDouble.Pop();
                        }
                        else return false;
                        switch (elem.Name)
                        {
                            case FuncName.Sin:
                                if (Math.Abs(x) <= dblMaxSin) stackDouble.Push(Math.Sin(x));
                                else return false;
                                break;
                            case FuncName.Cos:
                                if (Math.Abs(x) <= dblMaxSin) stackDouble.Push(Math.Cos(x));
                                else return false;
                                break;
                            case FuncName.Tg:
                                if (Math.Abs(x) <= dblMaxSin) stackDouble.Push(Math.Tan(x));
                                else return false;
                                break;
                            case FuncName.Sh:
                                if (Math.Abs(x) <= dblMaxSh) stackDouble.Push(Math.Sinh(x));
                                else return false;
                                break;
                            case FuncName.Ch:
                                if (Math.Abs(x) <= dblMaxSh) stackDouble.Push(Math.Cosh(x));
                                else return false;
                                break;
                            case FuncName.Th:
                                if (Math.Abs(x) <= dblMaxSh) stackDouble.Push(Math.Tanh(x));
                                else
                                {
                                    // Beyond the limit, th gives +1 or -1 by the sign of x instead
                                    // of failing.
                                    if (x > 0) stackDouble.Push(1.0);
                                    else stackDouble.Push(-1.0);
                                }
                                break;
                            case FuncName.Arcsin:
                                if (Math.Abs(x) <= 1.0) stackDouble.Push(Math.Asin(x));
                                else return false;
                                break;
                            case FuncName.Arccos:
                                if (Math.Abs(x) <= 1.0) stackDouble.Push(Math.Acos(x));
                                else return false;
                                break;
                            case FuncName.Arctg:
                                stackDouble.Push(Math.Atan(x));
                                break;
                            case FuncName.Exp:
                                // The limit applies in both directions, so exp(-800) fails as well
                                // as exp(800).
                                if (Math.Abs(x) < 709.0) stackDouble.Push(Math.Exp(x));
                                else return false;
                                break;
                            case FuncName.Mod:
                                stackDouble.Push(Math.Abs(x));
                                break;
                            case FuncName.UnaryMinus:
                                stackDouble.Push(-x);
                                break;
                            case FuncName.Ln:
                                if (x > 0) stackDouble.Push(Math.Log(x));
                                else return false;
                                break;
                            case FuncName.Lg:
                                if (x > 0) stackDouble.Push(Math.Log10(x));
                                else return false;
                                break;
                            case FuncName.Sqrt:
                                if (x >= 0) stackDouble.Push(Math.Sqrt(x));
                                else return false;
                                break;
                            default: break;
                        }
                        break;
                    case ElemType.Operation:
                        if (stackDouble.Count > 1)
                        {
                            // The right operand is on top, so it is popped first. For x 2 - with
                            // fArg = 5, y is 2 and x is 5, giving 3; swapping these pops would
                            // reverse minus, divide and power.
                            y = stackDouble.Pop();
                            x = stackDouble.Pop();
                        }
                        else
                        {
                            return false;
                        }
                        double z = 0.0;
                        switch (elem.Operation)
                        {
                            case Operation.Plus:
                                z = x + y;
                                break;
                            case Operation.Minus:
                                z = x - y;
                                break;
                            case Operation.Multiply:
                                z = x * y;
                                break;
                            case Operation.Divide:
                                // Only an exact zero divisor is rejected.
                                if (y != 0)
                                {
                                    z = x / y;
                                }
                                else return false;
                                break;
                            case Operation.Degree:
                                // A NaN or infinite power fails: (-8)^(1/3) gives NaN and 0^-1
                                // gives infinity.
                                if (Double.IsNaN(Math.Pow(x, y)) || Double.IsInfinity(Math.Pow(x, y)))
                                {
                                    return false;
                                }
                                else
                                {
                                    z = Math.Pow(x, y);
                                }
                                break;
                        }
                        stackDouble.Push(z);
                        break;
                    default:
                        break;
                }
            }
            // Exactly one value must remain; an empty stack or extra leftover values return false.
            if (stackDouble.Count == 1)
            {
                fVal = stackDouble.Pop();
                return true;
            }
            return false;
        }
    }
}
