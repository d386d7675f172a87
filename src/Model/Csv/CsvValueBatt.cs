/*
 * Battery cell value kept as an integer in tenths, valid from 0 to 400, created only through
 * Create.
 */
namespace GalvoLin.Src.Model.Csv
{
    public class CsvValueBatt : CsvValue
    {
        private CsvValueBatt(int value) : base(value) { }

        public static int MaxValue { get => 400; }
        public static int MinValue { get => 0; }

        public override string DisplayText
        {
            // For example, 125 shows as "12.5" and 7 as "0.7".
            get => $"{Value / 10}.{Value % 10}";
        }

        public static CsvValue Create(int value)
        {
            if (value == EmptyValue)
            {
                return new CsvValueEmpty();
            }
            if (value == ErrorValue)
            {
                return new CsvValueError();
            }
            // The reserved empty and error values are checked first. OverValue itself and any
            // number outside 0 to 400 become CsvValueOver.
            if (value < MinValue || MaxValue < value)
            {
                return new CsvValueOver();
            }
            return new CsvValueBatt(value);
        }
    }
}
