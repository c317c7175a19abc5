/*
 * Holds one record as an integer Id plus a series of string fields, each with a public getter and
 * setter, so callers can fill or read them in any order; being partial, the class may gain more
 * members elsewhere.
 */
using System;

namespace GALRIRO.helpClasses
{
    partial class GALRIROExcelRow
    {
        /// <summary>
        /// Id is the only numeric field and stays 0 until assigned.
        /// </summary>
        public Int32 Id { get; set; }
        /// <summary>
        /// Every string field stays null until assigned, so callers reading it must handle null.
        /// </summary>
        public string sUrval { get; set; }
        public string sInaktivering { get; set; }
        public string sÅterlämna { get; set; }
        public string sFBKod { get; set; }
        public string sDokumentnummer { get; set; }
        public string sFbet { get; set; }
        public string sRitningstyp { get; set; }
        public string sErsätter { get; set; }
        public string sBladnummer { get; set; }
        public string sDokumenttypkod { get; set; }
        public string sBladbenämning { get; set; }
        public string sVersion { get; set; }
        public string sVersionsdatum { get; set; }
        public string sFormatkod { get; set; }
        public string sFörsvarssekretess { get; set; }
        public string sAffärssekretess { get; set; }
        public string sFöretagsinternt { get; set; }
        public string sObjektillhörighetFbet { get; set; }
        public string sBildfilnamn { get; set; }
        public string sÖverliggande { get; set; }
        public string sFeltext { get; set; }
    }
}
