/*
 * Holds a fixed table of named functions that the calculator falls back to when the expression
 * site supplies none of that name. The static constructor fills the table once, and GetFunction
 * looks a name up. Each function checks its argument count and types through CheckParameters,
 * which converts values to the expected types. The trigonometric functions evaluate their own
 * argument expressions through the calling calculator and follow the site's angle units, while the
 * others derive from StandardFunction and receive a parameter list.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Belrelio.Expressions
{
    public class BuiltInFunctions
    {
        #region Static fields

        /// <summary>
        /// The dictionary uses the default string comparer, so lookups are case-sensitive: "sin" is
        /// found but "Sin" is not.
        /// </summary>
        static Dictionary<string, IFunction> funcs;
        
        #endregion

        #region Static members

        static BuiltInFunctions()
        {
            funcs = new Dictionary<string, IFunction>();

            funcs["if"] = new IfImplementation();
            funcs["format"] = new FormatFunction();
            funcs["sin"] = new SinFunction();
            funcs["cos"] = new CosFunction();
            funcs["tan"] = new TanFunction();
            funcs["atan"] = new AtanFunction();
            funcs["asin"] = new AsinFunction();
            funcs["acos"] = new AcosFunction();
            funcs["log"] = new LogFunction();
            funcs["ln"] = new LnFunction();
            funcs["exp"] = new ExpFunction();
        }

        /// <summary>
        /// Returns null rather than throwing for an unknown name; Calculator turns that null into a
        /// FunctionNotFound exception.
        /// </summary>
        public static IFunction GetFunction(string name)
        {
            IFunction function;
            funcs.TryGetValue(name, out function);
            return function;
        }

        /// <summary>
        /// Returns a new array and leaves the input unchanged. The count must match exactly, so
        /// if(a, b) with two values fails, reporting the expected count of three.
        /// </summary>
        static object[] CheckParameters(string functionName, object[] values, System.Type[] destinationTypes)
        {
            if (values.Length != destinationTypes.Length)
            {
                throw ExpressionExceptionBuilder.FunctionHasInvalidParameterCount(
                    functionName,
                    destinationTypes.Length);
            }

            var ret = new object[values.Length];

            for (var i = 0; i < values.Length; ++i)
            {
                ret[i] = values[i];
                // Null values and slots typed as object are copied unchanged, and only the other
                // slots are converted. For if(x > 1, 5, "a") only the first value is converted, to
                // bool.
                if (values[i] != null && destinationTypes[i] != typeof (object))
                {
                    ret[i] = TypeUtilities.CastType(values[i], destinationTypes[i]);

                    // A null from TypeUtilities means the conversion failed. The reported
                    // parameter number is 1-based, so a failure in the first slot reports 1.
                    if (ret[i] == null)
                    {
                        throw ExpressionExceptionBuilder.FunctionParameterHasInvalidType(
                            functionName,
                            i + 1,
                            destinationTypes[i]);
                    }
                }
            }

            return ret;
        }

        #endregion
        
        #region Nested types

        class IfImplementation : StandardFunction
        {
            protected override object Evaluate(string name, IList<object> parameters)
            {
                var checkedParameters = CheckParameters(
                    name,
                    parameters.ToArray(),
                    new[] { typeof(bool), typeof(object), typeof(object) });

                // The condition has been converted to bool. The chosen branch value is returned
                // unconverted, because those slots are typed as object.
                if ((bool) checkedParameters[0])
                {
                    return checkedParameters[1];
                }
                return checkedParameters[2];
            }
        }

        class FormatFunction : StandardFunction
        {
            protected override object Evaluate(string name, IList<object> parameters)
            {
                var checkedParameters = CheckParameters(name, parameters.ToArray(), new[] {
                    typeof(IFormattable),
                    typeof(string)});
                // Formats with the invariant culture, so format(1234.5, "N1") gives "1,234.5"
                // whatever the current culture is.
                return ((IFormattable)checkedParameters[0]).ToString((string)checkedParameters[1], CultureInfo.InvariantCulture);
            }
        }


        /// <summary>
        /// Base for sin, cos and tan. It implements IFunction directly, so it evaluates the
        /// argument expressions itself with the calling calculator and then converts the single
        /// result to double.
        /// </summary>
        abstract class TrigFunction : IFunction
        {
            protected abstract double Calc(double val);

            #region IFunction implementation

            public object Evaluate(FunctionCall exp, ICalculator<object> calculator, IExpressionSite site)
            {
                double val = Calculator.CastType<double>(CheckParameters(exp.FunctionName, Calculator.CalculateArguments(exp.Arguments, site, calculator).ToArray(), new[] { typeof(double) })[0]);

                // A null site carries no angle setting, so the input is taken as radians. In
                // degrees mode 90 becomes 90 / 180 * pi = pi/2, and sin then yields 1.
                if (site != null && site.AngleUnits == AngleUnits.Degrees)
                {
                    val = val / 180 * System.Math.PI;

                }

                return Calc(val);
            }

            #endregion
        }

        /// <summary>
        /// Base for asin, acos and atan. The argument is a plain ratio, so any unit conversion
        /// applies to the result instead of the input.
        /// </summary>
        abstract class ArcTrigFunction : IFunction
        {
            protected abstract double Calc(double val);

            #region IFunction implementation

            public object Evaluate(FunctionCall exp, ICalculator<object> calculator, IExpressionSite site)
            {
                var v = CheckParameters(exp.FunctionName, Calculator.CalculateArguments(exp.Arguments, site, calculator).ToArray(), new[] { typeof(double) });
                double val = Calculator.CastType<double>(v[0]);
                double returnVal = Calc(val);

                // In degrees mode the radian result is converted to degrees: asin(1) gives pi/2,
                // which becomes 90.
                if (site != null && site.AngleUnits == AngleUnits.Degrees)
                {
                   returnVal = returnVal * 180 / System.Math.PI;
                }

                return returnVal;
            }

            #endregion
        }

        class SinFunction : TrigFunction
        {
            #region TrigFunction implementation

            protected override double Calc(double val)
            {
                return System.Math.Sin(val);
            }

            #endregion
        }

        class CosFunction : TrigFunction
        {
            #region TrigFunction implementation

            protected override double Calc(double val)
            {
                return System.Math.Cos(val);
            }

            #endregion
        }

        class TanFunction : TrigFunction
        {
            #region TrigFunction implementation

            protected override double Calc(double val)
            {
                return System.Math.Tan(val);
            }

            #endregion
        }

        class AtanFunction : ArcTrigFunction
        {
            #region TrigFunction implementation

            protected override double Calc(double val)
            {
                return System.Math.Atan(val);
            }

            #endregion
        }

        class AsinFunction : ArcTrigFunction
        {
            #region TrigFunction implementation

            protected override double Calc(double val)
            {
                return System.Math.Asin(val);
            }

            #endregion
        }

        class AcosFunction : ArcTrigFunction
        {
            #region TrigFunction implementation

            protected override double Calc(double val)
            {
                return System.Math.Acos(val);
            }

            #endregion
        }

        class LogFunction : StandardFunction
        {
            protected override object Evaluate(string name, IList<object> parameters)
            {
                // CheckParameters has already converted a non-null argument to double, so the
                // unboxing cast matches. This is base 10: log(1000) gives 3.
                var val = (double)CheckParameters(name,
                    parameters.ToArray(),
                    new[] { typeof(double) })[0];

                return System.Math.Log10(val);
            }
        }

        class LnFunction : StandardFunction
        {
            protected override object Evaluate(string name, IList<object> parameters)
            {
                var val = (double)CheckParameters(name,
                    parameters.ToArray(),
                    new[] { typeof(double) })[0];

                // Natural logarithm, unlike the base-10 log: ln(e) gives 1.
                return System.Math.Log(val);
            }
        }

        class ExpFunction : StandardFunction
        {
            protected override object Evaluate(string name, IList<object> parameters)
            {
                var val = (double)CheckParameters(name,
                    parameters.ToArray(),
                    new[] { typeof(double) })[0];

                // exp(1) gives e, the inverse of ln.
                return System.Math.Exp(val);
            }
        }

        #endregion
    }
}
