/*
 * Cell that holds the reserved empty value and displays EmptyText.
 */
namespace GalvoLin.Src.Model.Csv
{
    public class CsvValueEmpty : CsvValue
    {
        public override string DisplayText => EmptyText;

        public CsvValueEmpty() : base(EmptyValue) { }
    }
}
