/*
 * Base for thin wrappers around a TReal value, giving them value equality: wrappers are equal and
 * hash alike when their wrapped data is equal.
 */
namespace Board.Reporting.Excel
{
    internal abstract class BaseWrapper<TReal>
    {
        protected readonly TReal Data;

        internal BaseWrapper(TReal data)
        {
            Data = data;
        }

        public override bool Equals(object obj)
        {
            // Any wrapper of the same TReal matches, even one of another subclass.
            var wrapper = obj as BaseWrapper<TReal>;
            return wrapper != null && wrapper.Data.Equals(Data);
        }

        public override int GetHashCode()
        {
            return Data.GetHashCode();
        }
    }
}
