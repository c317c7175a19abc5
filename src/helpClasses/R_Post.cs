/*
 * Holds one R record of a transfile and converts it to and from a fixed-width text line of 380
 * characters. One constructor builds a record from user input: it normalises case, pads the sheet
 * count, strips hyphens and splits comma pairs. The other constructor cuts an existing line at
 * fixed offsets. getR_Post_Row writes the fields back at the same widths, so a line that is read
 * and then written keeps its layout. Each record collects its child B and O records in lists that
 * both constructors create empty.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace GALRIRO.helpClasses
{
    // Class for R_Post
    class R_Post
    {
        /// <summary>
        /// Set from the instance hash code. The add methods of the parent collection return it to
        /// their callers.
        /// </summary>
        public int Id { get; set; }
        public string sPosttyp { get; set; }
        public string sFBkod { get; set; }
        public string sDokumentnummer { get; set; }
        public string sAntalBlad { get; set; }
        public string sFbet { get; set; }
        public string sRitningstyp { get; set; }
        public string sVariantFBkod { get; set; }
        public string sVariantDokumentnummer { get; set; }
        public string sReplacesFBkod { get; set; }
        public string sReplacesDokumentnummer { get; set; }
        public string sKapitelFlikRubrik { get; set; }
        public string sBildParmNummer { get; set; }
        public string sDocumentName { get; set; }
        public IList<B_Post> Child_B_Posts { get; set; }
        public IList<O_Post> Child_O_Posts { get; set; }

        // Constructor för ny R-post enligt inmatade data.
        public R_Post(string psFBkod, string psDokumentnummer, string psAntalBlad, string psFbet, string psRitningstyp, string psVariant,
            string psReplaces, string psKapitelFlikRubrik, string psBildParmNummer, string psDocumentName)
        {
            // The hash code depends on the instance, not on any field value, so two records with
            // equal fields get separate Ids.
            Id              = this.GetHashCode();
            sPosttyp        = "R";
            // psFBkod must not be null, since ToUpper is called on it directly.
            sFBkod          = psFBkod.ToUpper();
            sDokumentnummer = psDokumentnummer;
            // An empty or null count becomes "00001". Otherwise the value is left-padded with
            // zeros to five characters, so "12" becomes "00012". A value longer than five
            // characters is kept unchanged.
            if (String.IsNullOrEmpty(psAntalBlad))
            {
                sAntalBlad = "00001";
            }
            else
            {
                sAntalBlad = psAntalBlad.PadLeft(5, '0');
            }

            // Removes every hyphen, so "F1234-567890" becomes "F1234567890". psFbet must not be
            // null, because Regex.Replace throws on null input.
            sFbet = Regex.Replace(psFbet, "[-]", "");
            sRitningstyp = psRitningstyp;

            if (String.IsNullOrEmpty(psVariant))
            {
                sVariantFBkod = "";
                sVariantDokumentnummer = "";
            }
            else
            {
                // Splits at the first comma and trims both parts: "ab12, 123-456" gives "AB12" and
                // "123-456". With no comma, IndexOf returns -1 and Substring throws, so a
                // non-empty value must contain a comma.
                int i = psVariant.IndexOf(",");
                sVariantFBkod = psVariant.Substring(0, i).Trim().ToUpper();
                sVariantDokumentnummer = psVariant.Substring(i + 1).Trim();
            }
            if (String.IsNullOrEmpty(psReplaces))
            {
                sReplacesFBkod = "";
                sReplacesDokumentnummer = "";
            }
            else
            {
                int i = psReplaces.IndexOf(",");
                sReplacesFBkod = psReplaces.Substring(0, i).Trim().ToUpper();
                sReplacesDokumentnummer = psReplaces.Substring(i + 1).Trim();
            }

            if (String.IsNullOrEmpty(psKapitelFlikRubrik))
            {
                sKapitelFlikRubrik = "";
            }
            else
            {
                sKapitelFlikRubrik = psKapitelFlikRubrik;
            }

            if (String.IsNullOrEmpty(psBildParmNummer))
            {
                sBildParmNummer = "";
            }
            else
            {
                sBildParmNummer = psBildParmNummer;
            }

            if (String.IsNullOrEmpty(psDocumentName))
            {
                sDocumentName = "";
            }
            else
            {
                sDocumentName = psDocumentName;
            }

            Child_B_Posts   = new List<B_Post>();
            Child_O_Posts   = new List<O_Post>();
        }

        // Constructor för R-post enligt transfilsrad
        public R_Post(string sTransfilLine)
        {
            Id                      = this.GetHashCode();
            // Fixed offsets: type at 0, FB-kod at 1 to 5, document number at 6 to 32, sheet count
            // at 33 to 37, Fbet at 38 to 48 and drawing type at 49. The line must be at least 126
            // characters long, or the earlier Substring calls throw.
            sPosttyp                = sTransfilLine.Substring(0, 1);
            sFBkod                  = sTransfilLine.Substring(1, 5).Trim().ToUpper();
            sDokumentnummer         = sTransfilLine.Substring(6, 27).Trim();
            // The count is only trimmed, not zero-padded as in the other constructor.
            sAntalBlad              = sTransfilLine.Substring(33, 5).Trim();
            if (sTransfilLine.Substring(38,11).Trim().Length>0)
            {
                sFbet = sTransfilLine.Substring(38, 11).Trim();
            }
            else
            {
                sFbet = "";
            }
            sRitningstyp = sTransfilLine.Substring(49, 1).Trim();

            // The variant and replaces fields become empty strings when their 32-character block is
            // blank, like the other fields.
            if (sTransfilLine.Substring(50, 32).Trim().Length > 0)
            {
                // The 32-character block splits into a 5-character code and a 27-character number,
                // the same widths the writer uses.
                sVariantFBkod = sTransfilLine.Substring(50, 5).Trim().ToUpper();
                sVariantDokumentnummer = sTransfilLine.Substring(55, 27).Trim();
            }
            else
            {
                sVariantFBkod = "";
                sVariantDokumentnummer = "";
            }

            if (sTransfilLine.Substring(82, 32).Trim().Length > 0)
            {
                sReplacesFBkod = sTransfilLine.Substring(82, 5).Trim().ToUpper();
                sReplacesDokumentnummer = sTransfilLine.Substring(87, 27).Trim();
            }
            else
            {
                sReplacesFBkod = "";
                sReplacesDokumentnummer = "";
            }

            if (sTransfilLine.Substring(114, 6).Trim().Length > 0)
            {
                sKapitelFlikRubrik = sTransfilLine.Substring(114, 6).Trim();
            }
            else
            {
                sKapitelFlikRubrik = "";
            }

            if (sTransfilLine.Substring(120, 6).Trim().Length > 0)
            {
                sBildParmNummer = sTransfilLine.Substring(120, 6).Trim();
            }
            else
            {
                sBildParmNummer = "";
            }

            // A full line of 380 characters holds a 254-character document name starting at offset
            // 126.
            if (sTransfilLine.Length >= 380)
            {
                sDocumentName = sTransfilLine.Substring(126, 254).Trim();
            }
            else if (sTransfilLine.Length > 126 || sTransfilLine.Length < 379)
            {
                // A shorter line gives everything after offset 126 as the name.
                sDocumentName = sTransfilLine.Substring(126, sTransfilLine.Length-126).Trim();
            }
            else
            {
                sDocumentName = "";
            }

            Child_B_Posts   = new List<B_Post>();
            Child_O_Posts   = new List<O_Post>();
        }

        public void addB_Post(B_Post b_Post)
        {
            Child_B_Posts.Add(b_Post);
        }

        /// <summary>
        /// Parses the line as a child B record, adds it, and returns that record's Id.
        /// </summary>
        public int addB_Post(string sTransrad)
        {
            B_Post b_Post   = new B_Post(sTransrad);
            Child_B_Posts.Add(b_Post);
            return b_Post.Id;
        }

        public void addO_Post(O_Post o_Post)
        {
            Child_O_Posts.Add(o_Post);
        }

        //Retunerar en rad för R-post som en transfilsrad
        public string getR_Post_Row(R_Post r_Post)
        {
            return r_Post.sPosttyp + 
                r_Post.sFBkod.PadRight(5) + 
                r_Post.sDokumentnummer.PadRight(27) + 
                r_Post.sAntalBlad.PadRight(5) + 
                r_Post.sFbet.PadRight(11) + 
                r_Post.sRitningstyp.PadRight(1) + 
                r_Post.sVariantFBkod.PadRight(5) + 
                r_Post.sVariantDokumentnummer.PadRight(27) + 
                r_Post.sReplacesFBkod.PadRight(5) + 
                r_Post.sReplacesDokumentnummer.PadRight(27) + 
                r_Post.sKapitelFlikRubrik.PadRight(6) + 
                r_Post.sBildParmNummer.PadRight(6) + 
                r_Post.sDocumentName.PadRight(254);
        }
    }
}
