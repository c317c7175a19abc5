/*
 * Checks the fixed-width record classes of the transfer file one kind at a time. A record built
 * from field values is turned into a line by its get…_Row method, and a record built from a line
 * is read back field by field; writing that again often proves the round trip. The cases show how
 * values are cleaned on the way: upper-casing, zero-padding of sheet numbers to five digits,
 * dropping and restoring the Fbet hyphen, and long names or titles that go past the short field.
 * The last test builds a TransfilElements tree through its add methods.
 */
using System;
using System.Linq;
using GALRIRO.helpClasses;
using Xunit;

namespace GALRIRO.Tests
{
    /// <summary>The transfer-file layouts: each record written by its *_Post class and read back by it.</summary>
    public class PostTests
    {
        [Fact]
        public void DrawingRecord()
        {
            // Writing upper-cases ab, pads 12 to 00012, drops the Fbet hyphen and splits Ersätter
            // "cd , OLD-1" into CD and OLD-1 without the spaces. The whole R line is 380
            // characters.
            var written = new R_Post("ab", "100-200", "12", "F1234-567890", "1", null, "cd , OLD-1", null, null, null);
            string line = written.getR_Post_Row(written);
            Assert.Equal(380, line.Length);
            var read = new R_Post(line);
            Assert.Equal(new[] { "R", "AB", "100-200", "00012", "F1234567890", "1", "CD", "OLD-1", "" },
                new[] { read.sPosttyp, read.sFBkod, read.sDokumentnummer, read.sAntalBlad, read.sFbet, read.sRitningstyp, read.sReplacesFBkod, read.sReplacesDokumentnummer, read.sDocumentName });
            // Writing the record that was read gives the same line, so every field read lands back
            // in its place.
            Assert.Equal(line, read.getR_Post_Row(read));
            // An empty sheet count becomes 00001.
            Assert.Equal("00001", new R_Post("AB", "100-200", "", "", "0", null, null, null, null, null).sAntalBlad);
        }

        [Fact]
        public void SheetRecord()
        {
            // The second argument is cut to its first 32 characters. The fourth, a longer title,
            // is what reading the line gives as sBladbenamning, and an empty sheet number becomes
            // 00001 while rit becomes RIT.
            var written = new B_Post("", "A title of more than thirty-two characters", "rit", "Long title");
            Assert.Equal("A title of more than thirty-two ", written.sBladbenamning);
            var read = new B_Post(written.getB_Post_Row(written));
            Assert.Equal(new[] { "00001", "Long title", "RIT" }, new[] { read.sBladnummer, read.sBladbenamning, read.sDokumenttypkod });
            var padded = new B_Post("7", "Short", "RIT", "");
            // Sheet number 7 is padded to 00007 in characters 1 to 5, and the short title starts
            // at character 6.
            Assert.Equal("B00007Short", padded.getB_Post_Row(padded).TrimEnd().Substring(0, 11));
            // With an empty long title, reading gives the short one.
            Assert.Equal("Short", new B_Post(padded.getB_Post_Row(padded)).sBladbenamning);
            // This line has the type code RIT at character 38 and a 40-character long title after
            // it. Writing it again keeps everything from 38 on.
            var longTitle = new B_Post("B00001Short".PadRight(38) + "RIT  " + new string('L', 40));
            Assert.Equal("RIT  " + new string('L', 40), longTitle.getB_Post_Row(longTitle).Substring(38).TrimEnd());
        }

        [Fact]
        public void VersionRecordNormalisesSecrecy()
        {
            // The last three arguments are secrecy codes: x, blank and 2 come out as 1, 0 and 0 at
            // the end of the line. They follow a 1 that reads back as sBildkortsrutor, and b
            // becomes B in a six-wide version field.
            var written = new A_Post("b", "230115", "1", "x", " ", "2");
            Assert.Equal("AB     2301151 1100", written.getA_Post_Row(written));
            // This line has 18 characters, so the blank code and the missing last one both read as
            // empty strings, not 0.
            var read = new A_Post("AB     2301151 11 ");
            Assert.Equal(new[] { "B", "230115", "1", "1", "1", "", "" },
                new[] { read.sVersion, read.sVersionsdatum, read.sFormatkod, read.sBildkortsrutor, read.sForsvarsSekretessKod, read.sAffarsSekretessKod, read.sForetagsinterntSekretessKod });
        }

        [Fact]
        public void AffiliationRecordDropsAndRestoresTheHyphen()
        {
            var written = new T_Post("F1234-567890", "Dummy");
            // The hyphen is dropped on writing and put back after the fifth character on reading.
            Assert.Equal("TF1234567890", written.getT_Post_Row(written));
            var read = new T_Post("TF1234567890");
            Assert.Equal("F1234-567890", read.sObjekttillhorighet);
            Assert.Equal("TF1234567890", read.getT_Post_Row(read));
        }

        [Fact]
        public void ImageFileRecordUsesTheLongName()
        {
            // The second name, trimmed, is what the 128-character line gives when read.
            var written = new F_Post("plan 1.tif", " plan 1.tif ");
            string line = written.getF_Post_Row(written);
            Assert.Equal(128, line.Length);
            Assert.Equal("plan 1.tif", new F_Post(line).sBildfilnamn);
            // A 64-character line with only the short name from character 2 still gives that name.
            Assert.Equal("short.tif", new F_Post("F1short.tif".PadRight(64)).sBildfilnamn);
            // A name written from character 64 on wins over the short one and is written back
            // there.
            var longName = new F_Post("F1a.tif".PadRight(64) + new string('n', 40) + ".pdf");
            Assert.Equal(new string('n', 40) + ".pdf", longName.getF_Post_Row(longName).Substring(64).TrimEnd());
        }

        [Fact]
        public void OverlyingRecordAndUnderlyingLine()
        {
            // Codes are upper-cased, and both pairs use a five-wide FB-kod field and a 27-wide
            // number field.
            var written = new O_Post("ab", "100-200", "gh", "900-1");
            string line = written.getO_Post_Row(written);
            Assert.Equal("OAB   100-200                    GH   900-1", line.TrimEnd());
            var read = new O_Post(line, Constants.constO_post);
            Assert.Equal(new[] { "O", "AB", "100-200", "GH", "900-1" },
                new[] { read.sPosttyp, read.sUtvaldFBkod, read.sUtvaldDokumentnummer, read.sOverliggandeFBkod, read.sOverliggandeDokumentnummer });
            // Read as a U line, the two pairs swap. The second pair, ab 100-200, becomes the
            // selected drawing, the first, ef 300-400, the overlying one, and the record type
            // turns into O.
            var underlying = new O_Post("Uef   300-400                    ab   100-200".PadRight(80), Constants.constU_post);
            Assert.Equal(new[] { "O", "AB", "100-200", "EF", "300-400" },
                new[] { underlying.sPosttyp, underlying.sUtvaldFBkod, underlying.sUtvaldDokumentnummer, underlying.sOverliggandeFBkod, underlying.sOverliggandeDokumentnummer });
        }

        [Fact]
        public void InactivationAndReturnRecords()
        {
            // Sheet 1 becomes 00001, the codes are upper-cased, and the Fbet f1234-567890 becomes
            // F1234567890, with no padding after it.
            var inactivation = new I_Post("ij", "500-600", "1", "c", "rit", "f1234-567890");
            string line = inactivation.getI_Post_Row(inactivation);
            Assert.Equal("IIJ   500-600                    00001C     RIT  F1234567890", line);
            var read = new I_Post(line);
            Assert.Equal(new[] { "IJ", "500-600", "00001", "C", "RIT" }, new[] { read.sFBkod, read.sDokumentnummer, read.sBladnummer, read.sVersion, read.sDokumenttypkod });
            Assert.Equal(line, read.getI_Post_Row(read));

            // The date argument 010101 does not reach the line: the return is dated today as
            // yyMMdd. The job number U1 follows, padded to eight characters, and the empty sheet
            // number becomes 00001.
            var ret = new L_Post("kl", "700-800", "", "d", "rit", "010101", "U1");
            line = ret.getL_Post_Row(ret);
            Assert.Equal("LKL   700-800                    00001D     RIT  " + DateTime.Now.ToString("yyMMdd") + "U1      ", line);
            var readReturn = new L_Post(line);
            Assert.Equal(new[] { "KL", "700-800", "00001", "D", "RIT", DateTime.Now.ToString("yyMMdd"), "U1" },
                new[] { readReturn.sFBkod, readReturn.sDokumentnummer, readReturn.sBladnummer, readReturn.sVersion, readReturn.sDokumenttypkod, readReturn.sAterlamningsDatum, readReturn.sUppdragsnummer });
        }

        [Fact]
        public void TransfilElementsKeepsTheTree()
        {
            var tf = new TransfilElements();
            int r = tf.addR_Post("RAB   100-200".PadRight(500));
            R_Post drawing = tf.Child_R_Posts.Single(p => p.Id == r);
            int b = drawing.addB_Post("B00001Plan 1".PadRight(500));
            int a = drawing.Child_B_Posts.Single(p => p.Id == b).addA_Post("AA     2301151 100");
            A_Post version = drawing.Child_B_Posts.Single(p => p.Id == b).Child_A_Posts.Single(p => p.Id == a);
            version.addT_Post("TF1234567890");
            version.addF_Post("F1a.tif".PadRight(64));
            tf.addI_Post("IIJ   500-600                    00001C     RIT  ".PadRight(500));
            tf.addL_Post("LKL   700-800                    00003D     RIT  240101U1234567");
            Assert.Equal(new[] { "AB", "Plan 1", "A", "F1234-567890", "a.tif", "IJ", "KL" },
                new[] { tf.Child_R_Posts[0].sFBkod, tf.Child_R_Posts[0].Child_B_Posts[0].sBladbenamning, version.sVersion, version.Child_T_Posts[0].sObjekttillhorighet,
                    version.Child_F_Posts[0].sBildfilnamn, tf.Child_I_Posts[0].sFBkod, tf.Child_L_Posts[0].sFBkod });
        }
    }
}
