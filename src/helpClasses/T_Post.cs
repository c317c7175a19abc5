using System;
using System.Text.RegularExpressions;

namespace GALRIRO.helpClasses
{
    /// <summary>
    /// A T record carries one object affiliation (FBet) in an 11-character field.
    /// </summary>
    class T_Post
    {
        public int Id { get; set; }
        public string sPosttyp { get; set; }
        public string sObjekttillhorighet { get; set; }

        // Constructor för ny T-post enligt inmatade data.
        public T_Post(string psObjekttillhorighet, string dummy)
        {
            Id = this.GetHashCode();
            sPosttyp = "T";
            // The hyphen is removed for storage in the file. The reading constructor puts it back
            // after position 5.
            sObjekttillhorighet = Regex.Replace(psObjekttillhorighet, "[-]", "");
        }

        // Constructor för T-post enligt transfilsrad
        public T_Post(string sTransfilLine)
        {
            Id = this.GetHashCode();
            sPosttyp = sTransfilLine.Substring(0, 1);
            sObjekttillhorighet = sTransfilLine.Substring(1, 11).Trim();
            // Restores the 5+6 form, for example "F1234567890" becomes "F1234-567890". A value
            // shorter than 11 characters after Trim makes Substring throw.
            sObjekttillhorighet = sObjekttillhorighet.Substring(0, 5) + "-" + sObjekttillhorighet.Substring(5, 6);

         }

        //Retunerar en rad för T-post som en transfilsrad, utan bindestrecket som läsningen sätter tillbaka
        public string getT_Post_Row(T_Post t_Post)
        {
            return t_Post.sPosttyp +
                Regex.Replace(t_Post.sObjekttillhorighet, "[-]", "").PadRight(11);
        }
    }
}
