/*
 * Base for one cell value: an integer plus three reserved integers marking empty, error and
 * overflow cells, each with its display text for the subclasses. IsValue is true only when Value
 * is none of the reserved integers.
 */
namespace GalvoLin.Src.Model.Csv
{
    public abstract class CsvValue
    {
        public static int EmptyValue { get => 999997; }
        public static int ErrorValue { get => 999998; }
        public static int OverValue { get => 999999; }
        public static string EmptyText { get => ""; }
        public static string ErrorText { get => "ERR"; }
        public static string OverText { get => "OVERF"; }

        public int Value { get; }
        public bool IsError => Value == ErrorValue;
        public bool IsOver => Value == OverValue;
        public bool IsEmpty => Value == EmptyValue;
        public bool IsValue => !IsError && !IsOver && !IsEmpty;

        public abstract string DisplayText { get; }

        public CsvValue(int value)
        {
            Value = value;
        }
    }
}
