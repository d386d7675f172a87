/*
 * Raw cell value, valid from -99999 to 99999, shown as a plain integer and created only through
 * Create.
 */
namespace GalvoLin.Src.Model.Csv
{
    public class CsvValueNama : CsvValue
    {
        private CsvValueNama(int value) : base(value) { }

        public static int MaxValue { get => 99999; }
        public static int MinValue { get => -99999; }

        public override string DisplayText => Value.ToString();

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
            // The reserved empty and error values are tested first because both lie above
            // MaxValue. OverValue and any other out-of-range number become CsvValueOver.
            if (value < MinValue || MaxValue < value)
            {
                return new CsvValueOver();
            }
            return new CsvValueNama(value);
        }
    }
}
