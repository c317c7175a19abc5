/*
 * Column numbers, headings and cell comment texts for the Excel sheet, plus the layout of the
 * handover protocol sheet and two special record values. Each data column has a matching heading
 * and a matching comment text, all listed in the same order. Several limits written in the comment
 * texts equal the fixed field widths that R_Post uses when it reads and writes a transfile line.
 * Changing a column number moves where that column is expected in the sheet. It also does not
 * reorder the headings or comments to match.
 */
namespace GALRIRO.helpClasses
{
    static class Constants
    {
        // Kolumns- och radkonstanter för Excelfilen.
        public const int colUrval               = 1;
        public const int colInaktivering        = 2;
        public const int colÅterlämna           = 3;
        public const int colFBkod               = 4;
        public const int colRitningsnummer      = 5;
        public const int colRitningstyp         = 6;
        public const int colBladnr              = 7;
        public const int colDokumenttypkod      = 8;
        public const int colVersion             = 9;
        public const int colBladbenämning       = 10;
        public const int colFormatkod           = 11;
        public const int colVersionsdatum       = 12;
        public const int colFörsvarssekretess   = 13;
        public const int colAffärssekretess     = 14;
        public const int colFöretagsinternt     = 15;
        public const int colTillhörighetFBet    = 16;
        public const int colBildfilnamn         = 17;
        public const int colÖverliggandeRitningar = 18;
        public const int colErsätterFBkodRitningsnummer = 19;
        public const int colFörrådsbeteckning   = 20;
        public const int colEgenKommentar       = 21;
        /// <summary>
        /// Last column; its heading and comment text are both "Feltext".
        /// </summary>
        public const int colFeltext       = 22;

        // Överlämningsprotokollets konstanter kolumner och rader
        public const int colLevRubrik           = 2;
        public const int rowLevRubrik           = 2;
        public const int colLevLedtext          = 1;
        public const int rowLevInnehållslista   = 4;
        public const int rowLevUppdragsgivare   = 6;
        public const int rowLevUpprättadAv      = 8;
        public const int rowLevDatum            = 10;
        public const int rowLevLeverantör       = 12;
        public const int rowLevUnderskrift      = 14;

        // cellrubriker
        public const string rubrikUrval                         = "Urval";
        public const string rubrikInaktivering                  = "Inaktivering";
        public const string rubrikÅterlämna                     = "Återlämna";
        public const string rubrikFBkod                         = "FB-kod";
        public const string rubrikRitningsnummer                = "Ritningsnummer";
        public const string rubrikRitningstyp                   = "Ritn.typ";
        public const string rubrikBladnr                        = "Bladnr";
        public const string rubrikDokumenttypkod                = "Dok.typkod";
        public const string rubrikVersion                       = "Version";
        public const string rubrikBladbenämning                 = "Bladbenämning";
        public const string rubrikFormatkod                     = "Formatkod";
        public const string rubrikVersionsdatum                 = "Ver.datum";
        public const string rubrikFörsvarssekretess             = "Försvarssekretess";
        public const string rubrikAffärssekretess               = "Affärssekretess";
        public const string rubrikFöretagsinternt               = "Företagsinternt";
        public const string rubrikTillhörighetFBet              = "Tillhörighet (FBet)";
        public const string rubrikBildfilnamn                   = "Bildfilnamn";
        public const string rubrikÖverliggandeRitningar         = "Överliggande ritningar";
        public const string rubrikErsätterFBkodRitningsnummer   = "Ersätter: FB-kod+Ritningsnummer";
        public const string rubrikFörrådsbeteckning             = "Förrådsbet.";
        public const string rubrikEgenKommentar                 = "Egen kommentar";
        public const string rubrikFeltext                       = "Feltext";

        // Överlämningsprotokollets cellrubriker
        public const string rubrikLevRubrik             = "RITNINGAR GODKÄNNS HÄRMED FÖR ÖVERLÄMNING TILL FMV OCH INMATNING I B.R.A.";
        public const string rubrikLevInnehållslista     = "Innehållslista:";
        public const string rubrikLevUppdragsgivare     = "Uppdragsgivare:";
        public const string rubrikLevUpprättadAv        = "Upprättad av:";
        public const string rubrikLevDatum              = "Datum:";
        public const string rubrikLevLeverantör         = "Leverantör:";
        public const string rubrikLevUnderskrift        = "Underskrift:";

        // Cellytornas Comments
        public const string commentUrval =
            "Om Urval är markerad (1), \nså hanteras endast de markerade raderna, \nannars är det alla rader.";
        public const string commentInaktivering =
            "Om Inaktivering är markerad (1), \nså inaktiveras ritningen på raden. \n" +
            "FB-kod, ritn.nr, bladnr, version och dokumenttypkod måste anges.\nTillhörighet (FBet) kan anges.";
        public const string commentÅterlämna =
            "Om Återlämna är markerad (1), \nså återlämnas ritningen på raden. \nFB-kod, ritn.nr, bladnr, version och dokumenttypkod måste anges.";
        /// <summary>
        /// The limit of five characters equals the 5-character FB-kod field that R_Post reads and
        /// writes.
        /// </summary>
        public const string commentFBkod =
            "Firmabokstavskod enligt FMV, 2-5 alfanumeriska tecken.\n" +
            "Obligatorisk";
        /// <summary>
        /// The limit of 27 characters equals the width of the document number field in a transfile
        /// line.
        /// </summary>
        public const string commentRitningsnummer =
            "Ritningsnummer så som det står på dokument eller ritning, 3-27 tecken.\nObligatorisk";
        /// <summary>
        /// Codes 0 to 6 are single characters, which fit the 1-character type field of a transfile
        /// line.
        /// </summary>
        public const string commentRitningstyp =
            "Ritningstyp:\n0: Materielritning\n1: Anläggningsritning\n2: Dokumentförteckning\n3: Innehållslista\n" +
            "4: Kapitel\n5: Flik\n6: Rubrik.\nTyp 0 används till BORIS, övriga till BRA\nObligatorisk";
        public const string commentBladnr =
            "Bladnr, högst fem siffror.\nObligatorisk";
        public const string commentDokumenttypkod =
            "Dokumenttypkod högst fem tecken.\nFör giltiga koder, se Leveransbeskrivning bilaga 2\nObligatorisk";
        public const string commentVersion =
            "Version anges som det är skrivet i \nritningsdokumentet, upp till sex tecken.";
        /// <summary>
        /// The limit of 254 equals the width of the document name field at the end of a transfile
        /// line.
        /// </summary>
        public const string commentBladbenämning =
            "Bladbenämning, upp till 254 tecken.\nObligatorisk";
        public const string commentFormatkod =
            "Formatkod:\n0: A0\n1: A1\n2: A2\n3: A3\n4: A4\nS: Större än A0\nX: Övriga format\n\nObligatorisk";
        public const string commentVersionsdatum =
            "Versionsdatum, sex tecken\n på formatet ÅÅMMDD";
        public const string commentFörsvarssekretess =
            "Försvarssekretess ('1' eller blank)\nSe Leveransbeskrivning för beskrivning.";
        public const string commentAffärssekretess =
            "Affärssekretess ('1' eller blank)\nSe Leveransbeskrivning för beskrivning.";
        public const string commentFöretagsinternt =
            "Företagsinternt ('1' eller blank)\nSe Leveransbeskrivning för beskrivning.";
        /// <summary>
        /// R_Post strips the hyphen from values like F1234-567890, which leaves 11 characters. That
        /// fits its 11-character Fbet field exactly.
        /// </summary>
        public const string commentTillhörighetFBet =
            "Objekttillhörighet (FBet) på formatet Fnnnn-nnnnnn, Fnnnnnnnnnn, \nMnnnn-nnnnnn eller Mnnnnnnnnnn, där n är en siffra.\n" +
            "Flera kan anges, separera dessa med ','-tecken.\nObligatorisk för ny ritning. Valfri för inaktivering.";
        /// <summary>
        /// Several file names may share one cell, separated by commas.
        /// </summary>
        public const string commentBildfilnamn =
            "Bildfilnamn upp till 64 alfanumeriska tecken, '_', '-' och blanktecken,\nvarav filextension är högst 4 tecken.\nFlera kan anges, separera dessa med ','-tecken.\n" +
            "OBS! Om denna lämnas blank behandlas den endast \nom det är ett lån eller en inaktivering. \nNya eller ändrade ritningar som ska behandlas \n" +
            "måste ha minst ett bildfilsnamn.";
        /// <summary>
        /// The text describes pairs in the form "FB-kod,Ritningsnummer". R_Post splits such a pair
        /// at the first comma.
        /// </summary>
        public const string commentÖverliggandeRitningar =
            "Överliggande ritningar: FB-kod,Ritningsnummer, \nFirmabokstavskod enligt FMV, 2-5 tecken.\nRitningsnummer så som det står på dokument eller ritning, 3-27 tecken. " +
            "\nBåda måste anges separerade med ','-tecken.\nFlera kan anges, separera dessa med ','-tecken.";
        /// <summary>
        /// For a non-empty value, R_Post requires the comma. Either both parts are given or the
        /// cell is left empty.
        /// </summary>
        public const string commentErsätterFBkodRitningsnummer =
            "Ersätter: FB-kod,Ritningsnummer, \nFirmabokstavskod enligt FMV, 2-5 tecken.\nRitningsnummer så som det står på dokument eller ritning, 3-27 tecken. " +
            "\nBåda måste anges separerade med ','-tecken eller lämnas tomma.";
        public const string commentFörrådsbeteckning =
            "Förrådsbeteckning på formatet Fnnnn-nnnnnn, Fnnnnnnnnnn, \nMnnnn-nnnnnn eller Mnnnn-nnnnnn, där n är en siffra.";

        public const string commentEgenKommentar = "Egen kommentar";
        public const string commentFeltext = "Feltext";

        // constantvärden för de specialfall av poster som det kan finnas i transfilen.
        public const int constO_post = 0;
        public const int constU_post = 1;
    }
}
