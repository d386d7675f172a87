/*
 * Shows a CsvBuf as a read-only grid by copying its lines into a DataTable cache and binding that
 * table's default view, sorted on the timestamp column, as the data source. AttachAsync hooks the
 * buffer's add, delete and column events, loads the buffer and builds the cache on a worker
 * thread, then binds the cache on the UI thread. After that, the event handlers keep the cache in
 * step with the buffer. Work on the cache or the grid from another thread goes through
 * GoToUIThread, which uses Invoke and so blocks the caller until the UI work ends. Row headers are
 * painted with one-based row numbers, and focus changes save and restore the current cell.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using GalvoLin.Src.Model.Csv;

namespace GalvoLin.Src.Main
{
    public class GViewMain : DataGridView
    {
        /// <summary>
        /// Column 0 holds each line's DateTime timestamp and column i (i ≥ 1) holds the display
        /// text of value i-1; set to null by Detach.
        /// </summary>
        private DataTable cache;
        /// <summary>
        /// Cell kept by OnLeave and put back by OnEnter; cleared when a different buffer is
        /// attached, because it belongs to the previous grid contents.
        /// </summary>
        private DataGridViewCell curcell;

        public CsvBuf AttachedCsvBuf { get; private set; }

        /// <summary>
        /// Grid row indexes of the selected rows, in the order SelectedRows gives them, or null
        /// rather than an empty array when nothing is selected.
        /// </summary>
        public int[] SelectedRowIndices
            => SelectedRows.Count > 0 ? SelectedRows.Cast<DataGridViewRow>().Select(x => x.Index).ToArray() : null;


        public GViewMain()
        {
        }

        //
        //public
        //

        public void Init()
        {
            // Rows change only through the buffer; double buffering lessens flicker while rows
            // arrive one by one from events.
            ReadOnly = true;
            DoubleBuffered = true;
            //Row高さ＝ 1.5倍（パソコンのスケーリングが 150％の場合）
            RowTemplate.Height = (int)(RowTemplate.Height * Sys.Instance.DpiScale);
            //行ヘッダーに行番号を表示する
            CellPainting += DataGridView_CellPainting;
        }

        /// <summary>
        /// The second call with the same buffer only raises AttachReady again. Any other buffer is
        /// unhooked first, then the new one is hooked before loading, so lines added while loading
        /// also raise events. On cancellation the half-built state is dropped by Detach.
        /// </summary>
        public async Task AttachAsync(CsvBuf csvBuf, CancellationToken ct)
        {
            if (AttachedCsvBuf == csvBuf)
            {
                //すでに csvBuf を表示中
                OnAttachReady();
                return;
            }

            Detach();
            // The kept cell refers to the old contents, so OnEnter must not restore it into the
            // new ones.
            curcell = null;

            AttachedCsvBuf = csvBuf;
            // The handlers are hooked before AttachSub runs, so lines the buffer reports while
            // loading also reach them.
            AttachedCsvBuf.CsvLineAdded += CsvBuf_CsvLineAdded;
            AttachedCsvBuf.CsvLineDeleted += CsvBuf_CsvLineDeleted;
            AttachedCsvBuf.CsvColsChanged += CsvBuf_CsvColsChanged;

            // Load and CreateCache run on a pool thread; the UI steps inside AttachSub are sent
            // back with Invoke.
            await Task.Run(() => AttachSub(csvBuf, ct));
            if (ct.IsCancellationRequested)
            {
                Detach();
            }
        }
        /// <summary>
        /// Cancellation is checked between steps. When it stops early, AttachReady is not raised and
        /// the cache may be left unbound.
        /// </summary>
        private void AttachSub(CsvBuf csvBuf, CancellationToken ct)
        {
            // Load is called only for a buffer that is not yet loaded, so re-attaching a loaded
            // buffer rebuilds the cache from memory.
            if (!csvBuf.IsLoaded)
            {
                //ファイルの読み込み
                csvBuf.Load();
                if (ct.IsCancellationRequested)
                {
                    return;
                }
            }

            //データ準備
            CreateCache(csvBuf);
            if (ct.IsCancellationRequested)
            {
                return;
            }

            //表（DataGridView）に表示
            GoToUIThread(BindCache);
            if (ct.IsCancellationRequested)
            {
                return;
            }

            // Raised through the UI thread after binding, so handlers can read Rows and scroll
            // positions directly.
            GoToUIThread(OnAttachReady);
        }
        private void ReadCsvBuf(CsvBuf csvBuf, CancellationToken ct)
        {
            if (csvBuf.Count == 0)
            {
                return;
            }

            const int batchSize = 10;

            int index = csvBuf.Count - 1;
            CsvLine[] lines = null;
            int count = 0;
            int[] indices = null;
            foreach (CsvLine line in csvBuf.GetEnum().Reverse())
            {
                if (lines == null)
                {
                    lines = new CsvLine[batchSize];
                    indices = new int[batchSize];
                }
                lines[count] = line;
                indices[count] = index--;
                if (++count == batchSize)
                {
                    AddCsvLine(lines, indices);
                    count = 0;
                    lines = null;
                    indices = null;
                }
                if (ct.IsCancellationRequested)
                {
                    return;
                }
            }
            if (lines != null)
            {
                Array.Resize(ref lines, count);
                Array.Resize(ref indices, count);
                AddCsvLine(lines, indices);
            }
        }
        private void AddCsvLine(CsvLine[] lines, int[] indices)
        {
            GoToUIThread(() =>
            {
                for (int i = 0; i < lines.Length; i++)
                {
                    UpdateCacheRow(cache.Rows[indices[i]], lines[i]);
                }
            });
        }

        /// <summary>
        /// Does nothing when no buffer is attached, so it may be called more than once; otherwise
        /// it unhooks all three events and drops both the data source and the cache.
        /// </summary>
        public void Detach()
        {
            if (AttachedCsvBuf == null)
            {
                //未接続
                return;
            }

            //アンフック ----------
            AttachedCsvBuf.CsvLineAdded -= CsvBuf_CsvLineAdded;
            AttachedCsvBuf.CsvLineDeleted -= CsvBuf_CsvLineDeleted;
            AttachedCsvBuf.CsvColsChanged -= CsvBuf_CsvColsChanged;

            AttachedCsvBuf = null;

            //クリア ----------
            DataSource = null;
            cache = null;
        }

        /// <summary>
        /// Unbinding stops the grid from following each cache change; EndUpdate rebinds through
        /// BindCache, which also restyles the columns and scrolls to the last row.
        /// </summary>
        public void BeginUpdate()
        {
            DataSource = null;
        }

        public void EndUpdate()
        {
            BindCache();
        }

        public void ScrollToRow(int index)
        {
            if (Rows.Count > 0)
            {
                // An index past the end is clamped to the last row.
                if (index >= Rows.Count)
                {
                    index = Rows.Count - 1;
                }

                // Puts the target about one screen below the top, so it shows near the bottom of
                // the view. Example: index 50 with 20 rows displayed gives 30 as the first
                // displayed row; index 5 gives -15, which is clamped to 0.
                int newindex = index - DisplayedRowCount(false);
                if (newindex < 0)
                {
                    newindex = 0;
                }
                FirstDisplayedScrollingRowIndex = newindex;
                // Making the first cell of that row current also selects that row.
                CurrentCell = this[0, index];
            }
        }

        public void ScrollToLast()
        {
            if (Rows.Count > 0)
            {
                // Scrolls toward the end and makes the last row the current one.
                FirstDisplayedScrollingRowIndex = Rows.Count - 1;
                CurrentCell = this[0, Rows.Count - 1];
            }
        }

        //
        //protected
        //

        protected override void OnEnter(EventArgs e)
        {
            // The kept cell is restored only when its row and column indexes are both
            // non-negative.
            if (curcell != null
                && curcell.RowIndex >= 0
                && curcell.ColumnIndex >= 0)
            {
                CurrentCell = curcell;
            }

            base.OnEnter(e);
        }

        protected override void OnLeave(EventArgs e)
        {
            // The current cell is kept and then cleared, so the grid shows no current cell while
            // another control has focus.
            curcell = CurrentCell;
            CurrentCell = null;

            base.OnLeave(e);
        }

        //
        //private
        //

        //行ヘッダーに行番号を表示する
        private void DataGridView_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            // Only row-header cells (column -1) of real rows are drawn here; every other cell,
            // including the top-left corner (row -1), keeps the default painting.
            if (e.ColumnIndex >= 0 || e.RowIndex < 0)
            {
                return;
            }

            // Background, border and selection are painted first, and the number is drawn over
            // them.
            e.Paint(e.ClipBounds, DataGridViewPaintParts.All);

            var rc = e.CellBounds;
            // Two pixels of padding keep the right-aligned number off the border.
            rc.Inflate(-2, -2);
            var forecolor = ((DataGridViewElementStates.Selected & e.State)
                                == DataGridViewElementStates.Selected)
                        ? e.CellStyle.SelectionForeColor
                        : e.CellStyle.ForeColor;
            // Numbers are one-based grid positions, so they follow the sorted view, not the
            // buffer's order.
            TextRenderer.DrawText(e.Graphics, (e.RowIndex + 1).ToString(), e.CellStyle.Font, rc,
                forecolor, TextFormatFlags.Right | TextFormatFlags.VerticalCenter);

            // Handled stops the grid from painting the header again over the number.
            e.Handled = true;
        }

        //
        //イベントハンドラ
        //

        private void CsvBuf_CsvLineAdded(object sender, CsvLineAddedEventArgs e)
        {
            // Each added line is appended to the cache on the UI thread; the view sorted on column
            // 0 places it by timestamp, so its grid row is not always the last.
            foreach (CsvLine line in e.Lines)
            {
                GoToUIThread(() =>
                {
                    DataRow row = CreateCacheRow(line);
                    cache.Rows.Add(row);
                });
            }
        }

        private void CsvBuf_CsvLineDeleted(object sender, CsvLineDeletedEventArgs e)
        {
            // Indexes are used as positions in the sorted view and removed highest first, so each
            // removal leaves the positions still to be removed unchanged. Example: deleting 2 and
            // 5 removes 5 first; removing 2 first would shift the old 5 to 4.
            foreach (int index in e.IndexArray.OrderByDescending(x => x))
            {
                GoToUIThread(() =>
                {
                    cache.Rows.Remove(cache.DefaultView[index].Row);
                });
            }
        }

        private void CsvBuf_CsvColsChanged(object sender, CsvColsChangedEventArgs e)
        {
            GoToUIThread(() =>
            {
                // The cache has one timestamp column plus one column per value, so 3 values need 4
                // cache columns.
                int cols = e.Cols + 1;
                if (cache.Columns.Count < cols)
                {
                    while (cache.Columns.Count < cols)
                    {
                        cache.Columns.Add("", typeof(string));
                    }

                    // Columns added to the grid get default headers and widths, so the design is
                    // applied again; trimming needs no restyle.
                    InitColumnDesign();
                    return;
                }
                // Only trailing columns are removed, so the timestamp column and the lower value
                // columns keep their data.
                while (cache.Columns.Count > cols)
                {
                    cache.Columns.RemoveAt(cache.Columns.Count - 1);
                }
            });
        }

        //
        //dataSource
        //

        //cache 生成
        private void CreateCache(CsvBuf csvBuf)
        {
            Stopwatch sw = new Stopwatch();
            sw.Start();

            cache = new DataTable();

            // Cols counts value columns; one more column holds the timestamp.
            CreateCacheColumn(csvBuf.Cols + 1);

            // Rows are added in buffer order; the view sorted on column 0 then orders them by
            // ascending timestamp.
            foreach (CsvLine line in csvBuf.GetEnum())
            {
                DataRow row = CreateCacheRow(line);
                cache.Rows.Add(row);
            }

            //ソート
            cache.DefaultView.Sort = cache.Columns[0].ColumnName;

            sw.Stop();
        }
        //Columns 生成
        private void CreateCacheColumn(int cols)
        {
            // DataTable turns each empty name into an automatic default name (Column1, Column2,
            // ...), and the sort and the grid use those names.
            cache.Columns.Add("", typeof(DateTime));
            for (int i = 1; i < cols; i++)
            {
                cache.Columns.Add("", typeof(string));
            }
        }
        //１行分（受信時刻＋データ）
        private DataRow CreateCacheRow(CsvLine line)
        {
            DataRow row = cache.NewRow();
            UpdateCacheRow(row, line);
            return row;
        }
        //データ部の更新
        private void UpdateCacheRow(DataRow row, CsvLine line)
        {
            // Column i takes Values[i-1].DisplayText, so Values needs at least Columns.Count-1
            // entries.
            row[0] = line.Timestamp;
            for (int i = 1; i < cache.Columns.Count; i++)
            {
                row[i] = line.Values[i - 1].DisplayText;
            }
        }

        //DataGridView（this）に cache を表示させる
        [ExcludeFromCodeCoverage]
        private void BindCache()
        {
            Stopwatch sw = new Stopwatch();
            sw.Start();

            // Binding the DefaultView rather than the table makes the grid show rows in timestamp
            // order and follow later row additions and removals.
            DataSource = cache.DefaultView;

            // Header visual styles are turned off, otherwise the header back colors set below
            // would not show.
            EnableHeadersVisualStyles = false;
            RowHeadersWidth = 80;  //行ヘッダーの幅 80
            RowHeadersDefaultCellStyle.BackColor = Color.Silver;
            ColumnHeadersDefaultCellStyle.BackColor = Color.Silver;
            ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;

            InitColumnDesign();

            ScrollToLast();

            sw.Stop();
        }

        //Columnのデザイン
        [ExcludeFromCodeCoverage]
        private void InitColumnDesign()
        {
            //時刻欄
            DataGridViewColumn column = Columns[0];
            column.Frozen = true;
            // Widths are scaled by DpiScale in the same way as the row height in Init; for
            // example, 120 at a scale of 1.5 gives 180 pixels.
            column.Width = (int)(120 * Sys.Instance.DpiScale);
            column.HeaderText = "日付・時刻";
            // Header clicks cannot re-sort, so the rows stay in the view's timestamp order.
            column.SortMode = DataGridViewColumnSortMode.NotSortable;
            column.DefaultCellStyle.Format = "yyyy/MM/dd HH:mm";
            column.DefaultCellStyle.BackColor = Color.LightGray;
            column.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;

            //データ欄
            for (int i = 1; i < Columns.Count; i++)
            {
                column = Columns[i];
                // This is an exact type check: a CsvBufNama gets numbered channel headers (CH1,
                // CH2, ...), while any other type, including subclasses, gets the same fixed
                // header on every data column.
                if (AttachedCsvBuf.GetType() == typeof(CsvBufNama))
                {
                    column.HeaderText = "CH" + i;
                    column.Width = (int)(60 * Sys.Instance.DpiScale);
                }
                else
                {
                    column.HeaderText = "電源電圧(V)";
                    column.Width = (int)(100 * Sys.Instance.DpiScale);
                }
                column.SortMode = DataGridViewColumnSortMode.NotSortable;
                column.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                // Every even-indexed data column is tinted.
                if (i % 2 == 0)
                {
                    column.DefaultCellStyle.BackColor = Color.Beige;
                }
            }
        }

        [ExcludeFromCodeCoverage]
        private void GoToUIThread(Action act)
        {
            // From a worker thread, Invoke runs act on the UI thread and waits for it, so code
            // after GoToUIThread sees its effects; on the UI thread, act runs directly.
            if (this.InvokeRequired)
            {
                Invoke(new MethodInvoker(() => act.Invoke()));
                return;
            }

            act.Invoke();
        }

        //
        //event 定義
        //

        public event EventHandler AttachReady;

        private void OnAttachReady()
        {
            AttachReady?.Invoke(this, EventArgs.Empty);
        }
    }
}
