/*
 * Data logger property dialog that builds its own info rows instead of the shared wireless set. It
 * uses a six-digit decimal serial and ends with the time span of the logger's raw data.
 * GetNamaRangeText loads that buffer on demand if it is not loaded yet, so opening this dialog can
 * trigger a load.
 */
using GalvoLin.Src.Model.Node;

namespace GalvoLin
{
    /// <summary>
    /// クラス：データロガー プロパティ画面
    /// </summary>
    public class FormPropertyTM : FormPropertyBase
    {
        /// <summary>
        /// 編集後のデータロガー名称
        /// </summary>
        public string TMName => ItemName;

        public void SetProperty(TMItem item)
        {
            // Decimal with six digits, not hex: serial 1234 gives "001234", followed directly by
            // the block text.
            Text = string.Format("データロガー [{0:D6}]{1} のプロパティ", item.SerialNum, item.Block);
            ItemName = item.Name;

            AddInfo("製造番号", string.Format("{0:D6}", item.SerialNum));
            AddInfo("ブロック", item.Block == "" ? "-" : item.Block);
            AddInfo("インターバル", string.Format("{0}分", item.Interval));
            AddInfo("バージョン", item.Version);
            AddInfo("最終更新", DateText(item.LastUpdate));
            AddInfo("電池電圧", BattText(item.BattValue));
            AddInfo("接続経路", LinkPathText(item.LinkPath));
            AddInfo("生データ範囲", GetNamaRangeText(item));
        }

        /// <summary>
        /// 生データの最初と最後の日時（データが無ければ "-"）
        /// </summary>
        private static string GetNamaRangeText(TMItem item)
        {
            var buf = item.CsvBufNama;
            if (!buf.IsLoaded)
            {
                buf.Load();
            }
            if (buf.Count == 0)
            {
                return "-";
            }
            // The first and last buffer entries give the span, shown to the minute.
            return string.Format("{0:yyyy/MM/dd HH:mm} ～ {1:yyyy/MM/dd HH:mm}", buf.GetFirst().Timestamp, buf.GetLast().Timestamp);
        }
    }
}
