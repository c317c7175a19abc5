/*
 * Models an I-record of the transfer file, which has no child records. It is parsed from a
 * fixed-width line or built from values, and getI_Post_Row writes it back in the layout the
 * parsing constructor reads.
 */
using System;

namespace GALRIRO.helpClasses {
    internal class I_Post {
        #region class variables
        public int Id { get; set; }
        public string sPosttyp { get; set; }
        public string sFBkod { get; set; }
        public string sDokumentnummer { get; set; }
        public string sBladnummer { get; set; }
        public string sVersion { get; set; }
        public string sDokumenttypkod { get; set; }
        public string sFBet { get; set; }
        #endregion

        #region Constructors

        /// <summary>
        /// Needs at least 60 characters (positions 0-59).
        /// </summary>
        public I_Post(string sTransfilLine)
        {
            // Columns are type 0, code 1-5, document number 6-32, sheet number 33-37, version
            // 38-43, type code 44-48 and sFBet 49-59; the codes and version are upper-cased.
            Id = GetHashCode();
            sPosttyp = sTransfilLine.Substring(0, 1);
            sFBkod = sTransfilLine.Substring(1, 5).Trim().ToUpper();
            sDokumentnummer = sTransfilLine.Substring(6, 27).Trim();
            sBladnummer = sTransfilLine.Substring(33, 5).Trim();
            sVersion = sTransfilLine.Substring(38, 6).Trim().ToUpper();
            sDokumenttypkod = sTransfilLine.Substring(44, 5).Trim().ToUpper();
            sFBet = sTransfilLine.Substring(49, 11).Trim();
        }

        public I_Post(string psFBkod,
                      string psDokumentnummer,
                      string psBladnummer,
                      string psVersion,
                      string psDokumenttypkod,
                      string psFBet)
        {
            Id = GetHashCode();
            sPosttyp = "I";
            // A null in any argument except the document number and sheet number throws at its
            // ToUpper call.
            sFBkod = psFBkod.ToUpper();
            sDokumentnummer = psDokumentnummer;
            // Same default and zero padding as in B_Post, so "7" becomes "00007".
            if(String.IsNullOrEmpty(psBladnummer)) {
                sBladnummer = "00001";
            } else {
                sBladnummer = psBladnummer.PadLeft(5, '0');
            }
            sVersion = psVersion.ToUpper();
            sDokumenttypkod = psDokumenttypkod.ToUpper();
            // Hyphens are removed after upper-casing, so "ab-12" becomes "AB12".
            sFBet = psFBet.ToUpper();
            sFBet = sFBet.Replace("-", "");
        }
        #endregion

        /// <summary>
        /// Fields longer than their columns are not cut and shift later columns.
        /// </summary>
        public string getI_Post_Row(I_Post i_Post) {
            // When every field fits, the widths sum to 1+5+27+5+6+5+11 = 60, the length the
            // parsing constructor needs.
            return i_Post.sPosttyp +
                   i_Post.sFBkod.PadRight(5) +
                   i_Post.sDokumentnummer.PadRight(27) +
                   i_Post.sBladnummer.PadRight(5) +
                   i_Post.sVersion.PadRight(6) +
                   i_Post.sDokumenttypkod.PadRight(5) +
                   i_Post.sFBet.PadRight(11);
        }
    }
}
