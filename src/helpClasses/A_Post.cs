/*
 * Models one A-record of a fixed-width transfer file and the T- and F-records grouped under it. A
 * record is built from separate values, which the first constructor normalizes, or by slicing a
 * file line at fixed character positions. getA_Post_Row turns a record back into a line with the
 * same column layout. Children are collected through the add methods, whose string overloads parse
 * a line into a new child and return that child's Id.
 */
using System;
using System.Text.RegularExpressions;
using System.Collections.Generic;

namespace GALRIRO.helpClasses {
    internal class A_Post {
        #region class variables
        /// <summary>
        /// Taken from the object's hash code in both constructors, so it is never read from or
        /// written to a line.
        /// </summary>
        public int Id { get; set; }
        public string sPosttyp { get; set; }
        public string sVersion { get; set; }
        public string sVersionsdatum { get; set; }
        public string sFormatkod { get; set; }
        public string sBildkortsrutor { get; set; }
        public string sForsvarsSekretessKod { get; set; }
        public string sAffarsSekretessKod { get; set; }
        public string sForetagsinterntSekretessKod { get; set; }
        #endregion

        #region instatiate child classes
        public IList<T_Post> Child_T_Posts { get; set; }
        public IList<F_Post> Child_F_Posts { get; set; }
        #endregion

        #region Constructors
        public A_Post(string psVersion,
                      string psVersionsdatum,
                      string psFormatkod,
                      string psForsvarsSekretessKod,
                      string psAffarsSekretessKod,
                      string psForetagsinterntSekretessKod)
        {
            Id = this.GetHashCode();
            sPosttyp = "A";
            sVersion = psVersion.ToUpper();
            sVersionsdatum = psVersionsdatum;
            sFormatkod = psFormatkod;
            sBildkortsrutor = "1";
            // Each secrecy code becomes "1" when the input is exactly 1, x or X, and "0" for
            // anything else, so "X" gives "1" while "2" or "" gives "0"; a null code makes IsMatch
            // throw.
            Regex rx_prog = new Regex("^[1xX]$", RegexOptions.Compiled);
            Regex rx_blank = new Regex("^[0 ]$", RegexOptions.Compiled);

            if (rx_prog.IsMatch(psForsvarsSekretessKod)) {
                sForsvarsSekretessKod = "1"; //prog
            } else if (rx_blank.IsMatch(psForsvarsSekretessKod)) {
                sForsvarsSekretessKod = "0"; //blank
            } else {
                sForsvarsSekretessKod = "0";
            }

            if (rx_prog.IsMatch(psAffarsSekretessKod)) {
                sAffarsSekretessKod = "1"; //prog
            } else if (rx_blank.IsMatch(psAffarsSekretessKod)) {
                sAffarsSekretessKod = "0"; //blank
            } else {
                sAffarsSekretessKod = "0";
            }

            if (rx_prog.IsMatch(psForetagsinterntSekretessKod)) {
                sForetagsinterntSekretessKod = "1"; //prog
            } else if (rx_blank.IsMatch(psForetagsinterntSekretessKod)) {
                sForetagsinterntSekretessKod = "0"; //blank
            } else {
                sForetagsinterntSekretessKod = "0";
            }
            Child_T_Posts = new List<T_Post>();
            Child_F_Posts = new List<F_Post>();

        }
        /// <summary>
        /// Columns are type at 0, version 1-6, date 7-12, format code 13-14, then one character
        /// each at 15-18. A line shorter than 18 characters makes Substring throw. Codes are only
        /// trimmed here, so a blank column becomes "" rather than "0".
        /// </summary>
        public A_Post(string sTransfilLine) {
            Id = this.GetHashCode();
            sPosttyp = sTransfilLine.Substring(0, 1);
            sVersion = sTransfilLine.Substring(1, 6).Trim().ToUpper();
            sVersionsdatum = sTransfilLine.Substring(7, 6).Trim();
            sFormatkod = sTransfilLine.Substring(13, 2).Trim();
            sBildkortsrutor = sTransfilLine.Substring(15, 1).Trim();
            sForsvarsSekretessKod = sTransfilLine.Substring(16, 1).Trim();
            sAffarsSekretessKod = sTransfilLine.Substring(17, 1).Trim();
            // Position 18 may be absent, so an 18-character line is accepted and leaves this code
            // empty; writing pads it back to one space.
            if (sTransfilLine.Length >= 19) {
                sForetagsinterntSekretessKod = sTransfilLine.Substring(18, 1).Trim();
            } else {
                sForetagsinterntSekretessKod = "";
            }
            Child_T_Posts = new List<T_Post>();
            Child_F_Posts = new List<F_Post>();
        }
        #endregion

        #region Public helper methods
        public void addT_Post(T_Post t_Post)
        {
            this.Child_T_Posts.Add(t_Post);
        }
        /// <summary>
        /// Parses the line into a new T_Post, appends it and returns its Id; addF_Post below works
        /// the same way for F_Post.
        /// </summary>
        public int addT_Post(string sTransrad)
        {
            var t_Post = new T_Post(sTransrad);
            this.Child_T_Posts.Add(t_Post);
            return t_Post.Id;
        }
        public void addF_Post(F_Post f_Post) {
            this.Child_F_Posts.Add(f_Post);
        }
        public int addF_Post(string sTransrad) {
            var f_Post = new F_Post(sTransrad);
            this.Child_F_Posts.Add(f_Post);
            return f_Post.Id;
        }
        #endregion

        /// <summary>
        /// Formats the record passed in, not this instance, giving 19 characters when every field
        /// fits; for example, version "V1" is written as "V1    ". PadRight never cuts, so a longer
        /// field shifts later columns, and a null field throws.
        /// </summary>
        public string getA_Post_Row(A_Post a_Post) {
            return a_Post.sPosttyp +
                   a_Post.sVersion.PadRight(6) +
                   a_Post.sVersionsdatum.PadRight(6) +
                   a_Post.sFormatkod.PadRight(2) +
                   a_Post.sBildkortsrutor.PadRight(1) +
                   a_Post.sForsvarsSekretessKod.PadRight(1) +
                   a_Post.sAffarsSekretessKod.PadRight(1) +
                   a_Post.sForetagsinterntSekretessKod.PadRight(1);
        }
    }
}
