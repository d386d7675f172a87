/*
 * Checks that TMLSection.Create parses one data-mail section, made of a TML line, a header line
 * and CSV readings. Create returns null when the section line or the header is malformed.
 */
using System;
using GalvoLin.Src.IO.DataMailIO;
using Xunit;

namespace GalvoLin.Tests
{
    public class TMLSectionTests
    {
        [Fact]
        public void ParsesHeaderAndReadingsAcrossTheYearEnd()
        {
            // "0012-01-03" yields node 0x12, hub 1 and port 3, "118" is the battery value, and
            // "000123A" is serial 123 with block A.
            var sect = TMLSection.Create(
                "TML,0012-01-03,1.02,118,000123A\r\n" +
                "24123123302501010010010M0000302\r\n" +
                "12312340,125,*\r\n" +
                "12312350,126,abc\r\n" +
                "01010000,127,300\r\n");

            Assert.NotNull(sect);
            Assert.Equal(123, sect.SerialNum);
            Assert.Equal("A", sect.Block);
            Assert.Equal(0x12, sect.NodeID);
            Assert.Equal(1, sect.HubNum);
            Assert.Equal(3, sect.PortNum);
            Assert.Equal(118, sect.BattValue);
            Assert.Equal(10, sect.Header.Interval);
            Assert.Equal(3, sect.CsvLines.Length);

            // Readings carry only month, day, hour and minute, so 12312340 becomes 2024-12-31
            // 23:40 and 01010000 becomes 2025-01-01, one year later.
            Assert.Equal(new DateTime(2024, 12, 31, 23, 40, 0), sect.CsvLines[0].Timestamp);
            Assert.Equal(new DateTime(2025, 1, 1, 0, 0, 0), sect.CsvLines[2].Timestamp);
            Assert.Equal(125, sect.CsvLines[0].Values[0].Value);
            // "*" marks an over-range value, and a non-number such as "abc" marks an error.
            Assert.True(sect.CsvLines[0].Values[1].IsOver);
            Assert.True(sect.CsvLines[1].Values[1].IsError);
            Assert.Equal(300, sect.CsvLines[2].Values[1].Value);
        }

        [Fact]
        public void BadSectionLineOrHeaderGivesNull()
        {
            // A serial that is only a block letter.
            Assert.Null(TMLSection.Create(
                "TML,0012-01-03,1.02,118,A\r\n" +
                "24123123302501010010010M0000302\r\n" +
                "12312340,125,126\r\n"));
            // This section line is valid, with serial 000123 and no block, but the header has an X
            // where the first test has a digit.
            Assert.Null(TMLSection.Create(
                "TML,0012-01-03,1.02,118,000123\r\n" +
                "2412312330250101001001XM0000302\r\n" +
                "12312340,125,126\r\n"));
        }
    }
}
