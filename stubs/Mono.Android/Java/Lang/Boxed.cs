// Stand-in for Java's boxed values java.lang.Boolean, Long and Double (Mono.Android's Java.Lang.*): each keeps its
// value.
namespace Java.Lang
{
    public sealed class Boolean : JavaValue
    {
        public Boolean(bool value) : base(value) { }
    }

    public sealed class Long : JavaValue
    {
        public Long(long value) : base(value) { }
    }

    public sealed class Double : JavaValue
    {
        public Double(double value) : base(value) { }
    }
}
