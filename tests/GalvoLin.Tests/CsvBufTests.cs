/*
 * Round-trips a CsvBufNama through Save and Load on a CSV file, checking the row count, column
 * count and timestamps, plus the three kinds of cell: a plain number, over-range and error.
 */
using System;
using System.IO;
using GalvoLin.Src.Model.Csv;
using Xunit;

namespace GalvoLin.Tests
{
    public class CsvBufTests
    {
        [Fact]
        public void NamaBufferRoundTripsThroughCsvFile()
        {
            using (var dir = new TempDir())
            {
                var file = Path.Combine(dir.Path, "NamaData.csv");
                var saved = new CsvBufNama { FileName = file };
                // The rows are added later-first and with 2 and 3 cells. After loading, the
                // earlier row comes first and Cols is 3, the width of the longest row.
                saved.AddRange(new[]
                {
                    new CsvLine(new DateTime(2025, 1, 1, 0, 10, 0), new[] { CsvValueNama.Create(12), CsvValueNama.Create(-5) }),
                    new CsvLine(new DateTime(2025, 1, 1, 0, 0, 0), new CsvValue[] { CsvValueNama.Create(11), new CsvValueOver(), new CsvValueError() }),
                });
                saved.Save();

                var loaded = new CsvBufNama { FileName = file };
                loaded.Load();

                Assert.Equal(2, loaded.Count);
                Assert.Equal(3, loaded.Cols);
                // LastTimestamp matches the 00:10 row, which is also what GetLast returns.
                Assert.Equal(new DateTime(2025, 1, 1, 0, 10, 0), loaded.LastTimestamp);
                Assert.Equal(new DateTime(2025, 1, 1, 0, 0, 0), loaded.GetFirst().Timestamp);
                Assert.Equal(11, loaded.GetFirst().Values[0].Value);
                Assert.True(loaded.GetFirst().Values[1].IsOver);
                Assert.True(loaded.GetFirst().Values[2].IsError);
                // The negative value -5 survives the round trip, in the second cell of the last
                // row.
                Assert.Equal(-5, loaded.GetLast().Values[1].Value);
            }
        }
    }
}
