/*
 * Cell that holds the reserved overflow value and displays OverText.
 */
namespace GalvoLin.Src.Model.Csv
{
    public class CsvValueOver : CsvValue
    {
        public override string DisplayText => OverText;

        public CsvValueOver() : base(OverValue) { }
    }
}
