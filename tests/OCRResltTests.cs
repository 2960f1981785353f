/*
 * Pins how OCRReslt parses four panel lines, cur/max for HP, MP and FP and a percentage for EXP,
 * and how it prints them.
 */
using System;
using Xunit;

namespace 画像認識テスト.Tests
{
    public class OCRResltTests
    {
        [Fact]
        public void ReadsThePanelLines()
        {
            var r = new OCRReslt(new[] { "120/150", "30/45", "7/9", "12.34%" }, 1234);

            Assert.Equal(new[] { 120, 150, 30, 45, 7, 9 }, new[] { r.HP, r.HPMax, r.MP, r.MPMax, r.FP, r.FPMax });
            Assert.Equal(12.34, r.EXP);
            // The second argument, 1234, comes back as TIME 1.234 and prints in seconds.
            Assert.Equal(1.234, r.TIME);
            Assert.Equal("HP  120 / 150\nMP  30 / 45\nFP  7 / 9\nEXP 12.34\nTime: 1.234 sec", r.ToString());
        }

        [Fact]
        public void TextThatIsNoNumberGivesZero()
        {
            // "1a" and "x" are not numbers and give 0, and the empty max after "30/" gives 0 as
            // well.
            var r = new OCRReslt(new[] { "1a/150", "30/", "7/9", "x%" });

            Assert.Equal(0, r.HP);
            Assert.Equal(150, r.HPMax);
            Assert.Equal(0, r.MPMax);
            Assert.Equal(0, r.EXP);
        }

        [Fact]
        public void LineWithoutSlashThrows()
        {
            // A line with no slash throws instead of giving zeros.
            Assert.Throws<IndexOutOfRangeException>(() => new OCRReslt(new[] { "120150", "30/45", "7/9", "12.34%" }));
        }
    }
}
