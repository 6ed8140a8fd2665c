/*
 * Turns an expression text into a tree of AtomExpression nodes in two passes. Tokenize cuts the
 * text into number, string, identifier and operator tokens, closed by an End token. A
 * recursive-descent chain from ParseOr down to ParsePrimary then consumes them, one method per
 * precedence level, each calling the next higher level for its operands. The token list and the
 * cursor index are instance fields shared by all parse methods during one Parse call. Syntax
 * errors travel as SyntaxException up to Parse, which turns them into an Error node.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Belrelio.Expressions
{
    /// <summary>
    /// Builds the node tree of an expression text. A text that cannot be parsed gives an Error node
    /// holding the message and the 0-based position, so Parse itself does not throw.
    /// </summary>
    /// <remarks>
    /// Operators from the lowest precedence to the highest:
    /// <list type="number">
    /// <item>or, ||</item>
    /// <item>and, &amp;&amp;</item>
    /// <item>comparisons: = (or ==), &lt;&gt; (or !=), &lt;, &lt;=, &gt;, &gt;=</item>
    /// <item>string concatenation: &amp;</item>
    /// <item>+, -</item>
    /// <item>*, /, mod</item>
    /// <item>prefix -, +, not (or !), and the square root: √x</item>
    /// <item>power: a ^ b, and the root of a degree: n √ x; both right-associative, so
    /// 2 ^ 3 ^ 2 is 2 ^ 9 and -2 ^ 2 is -4</item>
    /// <item>postfix factorial ! and percent %</item>
    /// <item>numbers (1, 2.5, 1e3, with '.' as the decimal separator), strings in double quotes
    /// (a doubled quote stands for one quote), true, false, names (object references),
    /// name(arguments) function calls, (expression), the vector (x; y), and after any of these
    /// .Property and .Method(arguments)</item>
    /// </list>
    /// Keywords (and, or, not, mod, true, false) are not case-sensitive; names are kept as written.
    /// </remarks>
    public class Parser
    {
        #region Nested types

        /// <summary>
        /// Identifier covers both names and keywords; the parse methods tell keywords apart with
        /// IsKeyword, not the tokenizer.
        /// </summary>
        enum TokenKind
        {
            Number,
            String,
            Identifier,
            Operator,
            End
        }

        /// <summary>
        /// Position is the 0-based index of the token's first character. For a string it is the
        /// opening quote, and for End it is the text length.
        /// </summary>
        sealed class Token
        {
            public Token(TokenKind kind, string text, int position)
            {
                Kind = kind;
                Text = text;
                Position = position;
            }

            public TokenKind Kind { get; private set; }

            public string Text { get; private set; }

            public int Position { get; private set; }
        }

        /// <summary>
        /// Never leaves Parse, which catches it and copies Message and Position into the Error
        /// node.
        /// </summary>
        sealed class SyntaxException : Exception
        {
            public SyntaxException(string message, int position)
                : base(message)
            {
                Position = position;
            }

            public int Position { get; private set; }
        }

        #endregion

        #region Fields

        /// <summary>
        /// The square-root sign, tokenized as an operator and used both as prefix √x and as infix n
        /// √ x.
        /// </summary>
        const string RootSign = "\u221A";

        /// <summary>
        /// Two-character operators come first, so the longest match wins: "<=" is not read as "<"
        /// followed by "=".
        /// </summary>
        static readonly string[] operators =
        {
            "&&", "||", "==", "!=", "<>", "<=", ">=",
            "+", "-", "*", "/", "^", "%", "!", "&", "=", "<", ">", "(", ")", ",", ";", ".", RootSign
        };

        /// <summary>
        /// Set at the start of Parse and reset to null in its finally block, so the list does not
        /// outlive the call. It always ends with an End token.
        /// </summary>
        List<Token> tokens;
        /// <summary>
        /// Cursor into tokens. Next never moves it past the End token, so Current is always a valid
        /// element.
        /// </summary>
        int index;

        #endregion

        #region Methods

        /// <summary>
        /// Parses the specified expression text.
        /// </summary>
        /// <param name="text">
        /// The expression text.
        /// </param>
        /// <returns>
        /// The root node of the expression, or an Error node when the text is not a valid
        /// expression.
        /// </returns>
        public AtomExpression Parse(string text)
        {
            // Tokenize runs inside the try as well, so an unclosed string or an unknown character
            // also becomes an Error node.
            try
            {
                // Null is treated as empty text, which then fails with "The expression is empty."
                // at position 0.
                tokens = Tokenize(text ?? string.Empty);
                index = 0;
                if (Current.Kind == TokenKind.End)
                {
                    throw new SyntaxException("The expression is empty.", 0);
                }
                var result = ParseOr();
                // ParseOr stops at the first token no level can use, so a leftover token, e.g. the
                // ')' in "1)", is reported as unexpected.
                if (Current.Kind != TokenKind.End)
                {
                    throw Unexpected();
                }
                return result;
            }
            catch (SyntaxException e)
            {
                return new Error(e.Message, e.Position);
            }
            finally
            {
                tokens = null;
            }
        }

        /// <summary>
        /// Scans left to right, skipping whitespace, and the first character decides the token
        /// kind. A digit, or '.' followed by a digit, starts a number; '"' starts a string; a
        /// letter or '_' starts a name; anything else must match an entry of operators.
        /// </summary>
        static List<Token> Tokenize(string text)
        {
            var result = new List<Token>();
            var i = 0;
            while (i < text.Length)
            {
                var c = text[i];
                if (char.IsWhiteSpace(c))
                {
                    ++i;
                    continue;
                }
                var start = i;
                // A '.' starts a number only when a digit follows, so ".5" is a number. In "1.Foo"
                // the dot has no digit after it, so the number is "1" and Foo becomes a property.
                if (char.IsDigit(c) || (c == '.' && IsDigitAt(text, i + 1)))
                {
                    while (IsDigitAt(text, i))
                    {
                        ++i;
                    }
                    // The fraction needs at least one digit after the dot, so "2." gives the
                    // number "2" and a separate '.' token.
                    if (i < text.Length && text[i] == '.' && IsDigitAt(text, i + 1))
                    {
                        ++i;
                        while (IsDigitAt(text, i))
                        {
                            ++i;
                        }
                    }
                    if (i < text.Length && (text[i] == 'e' || text[i] == 'E'))
                    {
                        // The exponent is taken only when digits follow, so "2e" stays a number
                        // followed by a name.
                        var j = i + 1;
                        // A sign after 'e' is consumed only together with the digits that follow
                        // it. "1e+" yields the number "1", the name "e" and then '+'.
                        if (j < text.Length && (text[j] == '+' || text[j] == '-'))
                        {
                            ++j;
                        }
                        if (IsDigitAt(text, j))
                        {
                            // Example: "1.5e-3" is read whole as one number token, with the text
                            // kept as written.
                            i = j;
                            while (IsDigitAt(text, i))
                            {
                                ++i;
                            }
                        }
                    }
                    result.Add(new Token(TokenKind.Number, text.Substring(start, i - start), start));
                }
                else if (c == '"')
                {
                    var value = new StringBuilder();
                    ++i;
                    // Quotes are unescaped here, so the String token holds the value, not the
                    // source text: "a""b" becomes a"b.
                    while (true)
                    {
                        if (i >= text.Length)
                        {
                            // Reported at the opening quote rather than at the end of the text.
                            throw new SyntaxException("The string is not closed.", start);
                        }
                        if (text[i] == '"')
                        {
                            if (i + 1 < text.Length && text[i + 1] == '"')
                            {
                                value.Append('"');
                                i += 2;
                                continue;
                            }
                            ++i;
                            break;
                        }
                        value.Append(text[i]);
                        ++i;
                    }
                    result.Add(new Token(TokenKind.String, value.ToString(), start));
                }
                else if (char.IsLetter(c) || c == '_')
                {
                    // Keywords such as and or mod are read here as ordinary identifiers; only the
                    // parse methods recognise them.
                    while (i < text.Length && (char.IsLetterOrDigit(text[i]) || text[i] == '_'))
                    {
                        ++i;
                    }
                    result.Add(new Token(TokenKind.Identifier, text.Substring(start, i - start), start));
                }
                else
                {
                    string op = null;
                    // The first match wins, and two-character operators are listed first, so "!="
                    // is one token. It also means "5!=3" reads as 5 not-equal 3, not as 5! = 3.
                    foreach (var candidate in operators)
                    {
                        if (string.CompareOrdinal(text, i, candidate, 0, candidate.Length) == 0)
                        {
                            op = candidate;
                            break;
                        }
                    }
                    if (op == null)
                    {
                        throw new SyntaxException(string.Format("Unexpected character '{0}'.", c), i);
                    }
                    i += op.Length;
                    result.Add(new Token(TokenKind.Operator, op, start));
                }
            }
            // The End token sits at text.Length, which is where "Unexpected end of the
            // expression." errors point.
            result.Add(new Token(TokenKind.End, string.Empty, text.Length));
            return result;
        }

        /// <summary>
        /// Bounds-checked, so the scanner can look one or two characters ahead without testing the
        /// length each time. Only '0' to '9' count.
        /// </summary>
        static bool IsDigitAt(string text, int i)
        {
            return i < text.Length && text[i] >= '0' && text[i] <= '9';
        }

        Token Current
        {
            get { return tokens[index]; }
        }

        /// <summary>
        /// Stays on the last token, End, so reading past the end keeps returning End instead of
        /// indexing out of range.
        /// </summary>
        void Next()
        {
            if (index < tokens.Count - 1)
            {
                ++index;
            }
        }

        bool IsOperator(string op)
        {
            return Current.Kind == TokenKind.Operator && Current.Text == op;
        }

        /// <summary>
        /// Case-insensitive, so AND, And and and all match.
        /// </summary>
        bool IsKeyword(string keyword)
        {
            return Current.Kind == TokenKind.Identifier &&
                   string.Equals(Current.Text, keyword, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Lets ParsePrimary reject a keyword in operand position, e.g. the and in "1 + and",
        /// instead of taking it as an object reference.
        /// </summary>
        bool IsAnyKeyword()
        {
            return IsKeyword("and") || IsKeyword("or") || IsKeyword("not") || IsKeyword("mod") ||
                   IsKeyword("true") || IsKeyword("false");
        }

        /// <summary>
        /// Consumes the required operator or throws at the current token. "(1" fails with "')' is
        /// expected." at the End position 2.
        /// </summary>
        void Expect(string op)
        {
            if (!IsOperator(op))
            {
                throw new SyntaxException(string.Format("'{0}' is expected.", op), Current.Position);
            }
            Next();
        }

        /// <summary>
        /// Returned, not thrown, so each caller throws it; the message names the offending token
        /// text or the end of the expression.
        /// </summary>
        SyntaxException Unexpected()
        {
            if (Current.Kind == TokenKind.End)
            {
                return new SyntaxException("Unexpected end of the expression.", Current.Position);
            }
            return new SyntaxException(string.Format("Unexpected '{0}'.", Current.Text), Current.Position);
        }

        /// <summary>
        /// Each binary level loops to build a left-associative chain: "a or b or c" becomes
        /// Or(Or(a, b), c).
        /// </summary>
        AtomExpression ParseOr()
        {
            var left = ParseAnd();
            while (IsOperator("||") || IsKeyword("or"))
            {
                Next();
                left = new OrOperator(left, ParseAnd());
            }
            return left;
        }

        AtomExpression ParseAnd()
        {
            var left = ParseComparison();
            while (IsOperator("&&") || IsKeyword("and"))
            {
                Next();
                left = new AndOperator(left, ParseComparison());
            }
            return left;
        }

        /// <summary>
        /// Comparisons chain as well: "1 &lt; 2 &lt; 3" parses as Less(Less(1, 2), 3).
        /// </summary>
        AtomExpression ParseComparison()
        {
            var left = ParseConcat();
            while (true)
            {
                // Both '=' and '==' give EqualsOperator. The tokenizer has already joined '=='
                // into one token, so '=' here is a single sign.
                if (IsOperator("=") || IsOperator("=="))
                {
                    Next();
                    left = new EqualsOperator(left, ParseConcat());
                }
                else if (IsOperator("<>") || IsOperator("!="))
                {
                    Next();
                    left = new NotEqualsOperator(left, ParseConcat());
                }
                else if (IsOperator("<"))
                {
                    Next();
                    left = new LessOperator(left, ParseConcat());
                }
                else if (IsOperator("<="))
                {
                    Next();
                    left = new LessOrEqualsOperator(left, ParseConcat());
                }
                else if (IsOperator(">"))
                {
                    Next();
                    left = new GreaterOperator(left, ParseConcat());
                }
                else if (IsOperator(">="))
                {
                    Next();
                    left = new GreaterOrEqualsOperator(left, ParseConcat());
                }
                else
                {
                    return left;
                }
            }
        }

        /// <summary>
        /// Concatenation binds tighter than comparison but looser than arithmetic, so "a" &amp; 1 +
        /// 2 joins "a" with the node for 1 + 2.
        /// </summary>
        AtomExpression ParseConcat()
        {
            var left = ParseAdditive();
            while (IsOperator("&"))
            {
                Next();
                left = new ConcatOperator(left, ParseAdditive());
            }
            return left;
        }

        AtomExpression ParseAdditive()
        {
            var left = ParseMultiplicative();
            while (true)
            {
                if (IsOperator("+"))
                {
                    Next();
                    left = new PlusOperator(left, ParseMultiplicative());
                }
                else if (IsOperator("-"))
                {
                    Next();
                    left = new MinusOperator(left, ParseMultiplicative());
                }
                else
                {
                    return left;
                }
            }
        }

        AtomExpression ParseMultiplicative()
        {
            var left = ParseUnary();
            while (true)
            {
                if (IsOperator("*"))
                {
                    Next();
                    left = new MultiplyOperator(left, ParseUnary());
                }
                else if (IsOperator("/"))
                {
                    Next();
                    left = new DivideOperator(left, ParseUnary());
                }
                else if (IsKeyword("mod"))
                {
                    Next();
                    left = new ModOperator(left, ParseUnary());
                }
                else
                {
                    return left;
                }
            }
        }

        /// <summary>
        /// Prefix operators recurse into ParseUnary, so they stack, as in "--x" or "not not x".
        /// Their operand goes through ParsePower, so "-2 ^ 2" is -(2 ^ 2).
        /// </summary>
        AtomExpression ParseUnary()
        {
            if (IsOperator("-"))
            {
                Next();
                return new UnaryMinusOperator(ParseUnary());
            }
            if (IsOperator("+"))
            {
                Next();
                return new UnaryPlusOperator(ParseUnary());
            }
            if (IsOperator("!") || IsKeyword("not"))
            {
                Next();
                return new NotOperator(ParseUnary());
            }
            // Prefix √ supplies the degree 2 itself, so "√9" becomes a root of degree 2 of 9.
            // Because the operand comes from ParseUnary, "√4 ^ 2" takes the root of 4 ^ 2.
            if (IsOperator(RootSign))
            {
                Next();
                // The calculator takes the degree as Arg1 and the radicand as Arg2.
                return new RootOperator(new NumberConstant("2"), ParseUnary());
            }
            return ParsePower();
        }

        /// <summary>
        /// This level does not loop. The right operand comes from ParseUnary, which reaches
        /// ParsePower again; that recursion makes ^ and √ right-associative and lets an exponent
        /// carry a sign, as in "2 ^ -1".
        /// </summary>
        AtomExpression ParsePower()
        {
            var left = ParsePostfix();
            if (IsOperator("^"))
            {
                Next();
                return new PowerOperator(left, ParseUnary());
            }
            // Infix root: the left operand is the degree, so "3 √ 8" becomes RootOperator(3, 8).
            if (IsOperator(RootSign))
            {
                Next();
                return new RootOperator(left, ParseUnary());
            }
            return left;
        }

        /// <summary>
        /// Postfix operators may repeat: "3!!" is Factorial(Factorial(3)), and "50%" wraps 50 in a
        /// PercentOperator. Since prefix minus is parsed first, "-3!" is -(3!).
        /// </summary>
        AtomExpression ParsePostfix()
        {
            var operand = ParsePrimary();
            while (true)
            {
                if (IsOperator("!"))
                {
                    Next();
                    operand = new FactorialOperator(operand);
                }
                else if (IsOperator("%"))
                {
                    Next();
                    operand = new PercentOperator(operand);
                }
                else
                {
                    return operand;
                }
            }
        }

        /// <summary>
        /// Reads one operand, then any number of member accesses applied to it, so "f(x).A.B(1)"
        /// becomes a MethodCall B(1) on a PropertyReference A of the call f(x).
        /// </summary>
        AtomExpression ParsePrimary()
        {
            AtomExpression result;
            var token = Current;
            if (token.Kind == TokenKind.Number)
            {
                Next();
                result = new NumberConstant(token.Text);
            }
            else if (token.Kind == TokenKind.String)
            {
                Next();
                result = new Constant(token.Text);
            }
            else if (IsKeyword("true") || IsKeyword("false"))
            {
                Next();
                result = new Constant(string.Equals(token.Text, "true", StringComparison.OrdinalIgnoreCase));
            }
            else if (token.Kind == TokenKind.Identifier && !IsAnyKeyword())
            {
                Next();
                // A name directly followed by '(' is a function call; otherwise it is an object
                // reference.
                if (IsOperator("("))
                {
                    result = new FunctionCall(token.Text, ParseArguments());
                }
                else
                {
                    result = new ObjectReference(token.Text);
                }
            }
            else if (IsOperator("("))
            {
                Next();
                result = ParseOr();
                // A ';' inside parentheses makes a two-component vector. A third component, as in
                // "(1; 2; 3)", fails at the second ';' with "')' is expected.".
                if (IsOperator(";"))
                {
                    Next();
                    result = new Vector(result, ParseOr());
                }
                Expect(")");
            }
            else
            {
                throw Unexpected();
            }

            // Member access applies to any primary, literals included: "abc".Length gives a
            // PropertyReference on the string constant.
            while (IsOperator("."))
            {
                Next();
                var member = Current;
                // The member must be an identifier token; a number or operator after the dot fails
                // at that token's position. Keywords are identifiers here, so x.Mod is accepted.
                if (member.Kind != TokenKind.Identifier)
                {
                    throw new SyntaxException("A member name is expected.", member.Position);
                }
                Next();
                if (IsOperator("("))
                {
                    result = new MethodCall(result, member.Text, ParseArguments());
                }
                else
                {
                    result = new PropertyReference(result, member.Text);
                }
            }
            return result;
        }

        /// <summary>
        /// Parses "(arg1, arg2, ...)" starting at the opening parenthesis.
        /// </summary>
        IList<AtomExpression> ParseArguments()
        {
            // Callers have only checked for '(' without consuming it, so it is consumed here.
            Expect("(");
            var arguments = new List<AtomExpression>();
            // "f()" yields an empty argument list rather than an error.
            if (IsOperator(")"))
            {
                Next();
                return arguments;
            }
            while (true)
            {
                // Each argument is a full expression. A trailing comma, as in "f(1,)", reaches
                // ParsePrimary at ')' and fails with "Unexpected ')'.".
                arguments.Add(ParseOr());
                if (IsOperator(","))
                {
                    Next();
                    continue;
                }
                Expect(")");
                return arguments;
            }
        }

        #endregion
    }
}
