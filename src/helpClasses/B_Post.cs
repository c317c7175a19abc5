/*
 * Models a B-record of the transfer file and the A-records grouped under it. It is built from
 * values or parsed from a fixed-width line, and getB_Post_Row writes a record back in the same
 * layout. A-records are added either as objects or parsed from their own lines.
 */
using System;
using System.Collections.Generic;

namespace GALRIRO.helpClasses {
    internal class B_Post {
        #region class variables
        public int Id { get; set; }
        public string sPosttyp { get; set; }
        public string sBladnummer { get; set; }
        public string sBladbenamning { get; set; }
        public string sDokumenttypkod { get; set; }
        public string sLongBladbenamning { get; set; }
        #endregion

        #region instatiate child classes
        public IList<A_Post> Child_A_Posts { get; set; }
        #endregion

        #region Constructors
        public B_Post(string psBladnummer,
                      string psBladbenamning,
                      string psDokumenttypkod,
                      string psLongBladbenamning)
        {
            Id = GetHashCode();
            sPosttyp = "B";
            // A null or empty value becomes "00001"; others are left-padded with zeros, so "12"
            // becomes "00012", and longer values are kept whole.
            if(String.IsNullOrEmpty(psBladnummer)) {
                sBladnummer = "00001";
            } else {
                sBladnummer = psBladnummer.PadLeft(5, '0');
            }

            // Keeps at most 32 characters; a null title throws here.
            if(psBladbenamning.Length > 32) {
                sBladbenamning = psBladbenamning.Substring(0, 32);
            } else {
                sBladbenamning = psBladbenamning;
            }
            sDokumenttypkod = psDokumenttypkod.ToUpper();
            sLongBladbenamning = psLongBladbenamning;

            Child_A_Posts = new List<A_Post>();

        }
        public B_Post(string sTransfilLine) {
            Id = GetHashCode();
            sPosttyp = sTransfilLine.Substring(0, 1);
            sBladnummer = sTransfilLine.Substring(1, 5).Trim();
            sBladbenamning = sTransfilLine.Substring(6, 32).Trim();
            sDokumenttypkod = sTransfilLine.Substring(38, 5).Trim().ToUpper();
            // The earlier fields need at least 43 characters. From 297 characters on, exactly 254
            // characters from position 43 form the long title; a shorter line gives everything
            // after position 43, and a 43-character line gives "".
            if(sTransfilLine.Length >= 297) {
                sLongBladbenamning = sTransfilLine.Substring(43, 254).Trim();
            } else if(sTransfilLine.Length > 43 || sTransfilLine.Length < 291) {
                sLongBladbenamning = sTransfilLine.Substring(43, sTransfilLine.Length - 43).Trim();
            } else {
                sLongBladbenamning = "";
            }
            // A long title of two or more characters replaces the short title, which can then
            // exceed 32 characters.
            if(sLongBladbenamning.Length >1) { sBladbenamning = sLongBladbenamning;}

            Child_A_Posts = new List<A_Post>();
        }
        #endregion

        #region Public helper methods
        public void addA_Post(A_Post a_Post)
        {
            this.Child_A_Posts.Add(a_Post);
        }
        public int addA_Post(string sTransrad)
        {
            var a_Post = new A_Post(sTransrad);
            this.Child_A_Posts.Add(a_Post);
            return a_Post.Id;
        }
        #endregion

        /// <summary>
        /// Writes the line from the argument. A short title over 32 characters, as a parsed long title
        /// leaves it, is cut to its column so the type code and long title keep their places.
        /// </summary>
        public string getB_Post_Row(B_Post b_Post) {
            // Widths add up to 1+5+32+5+254 = 297. The sheet number, type code and long title are
            // not cut, so longer values there shift later columns or lengthen the line.
            return b_Post.sPosttyp +
                   b_Post.sBladnummer.PadLeft(5, '0') +
                   b_Post.sBladbenamning.PadRight(32).Substring(0, 32) +
                   b_Post.sDokumenttypkod.PadRight(5) + 
                   b_Post.sLongBladbenamning.PadRight(254);
        }
    }
}
