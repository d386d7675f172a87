/*
 * Cell that holds the reserved error value and displays ErrorText.
 */
namespace GalvoLin.Src.Model.Csv
{
    public class CsvValueError : CsvValue
    {
        public override string DisplayText => ErrorText;

        public CsvValueError() : base(ErrorValue) { }
    }
}
