/*
 * Validates one row's fields and reports whether any check failed, adding one Swedish message per
 * failed check to sFeltext, newline-separated. AnyErrors always checks the key fields: FBKod,
 * Dokumentnummer, Bladnummer, Dokumenttypkod and Version. It runs the descriptive checks only when
 * neither the Inaktivering nor the Återlämna flag is validly set. The application setting
 * "AppUsedIn" adds checks only for the values "BORIS" or "BRA". CheckBildfilnamn is the per-name
 * helper behind the comma-separated Bildfilnamn list, and the Objektillhörighet Fbet and
 * Överliggande lists are split and checked part by part.
 */
using System;
using System.Configuration;
using System.Globalization;
using System.Text.RegularExpressions;


namespace GALRIRO.helpClasses
{
    partial class GALRIROExcelRow
    {
        /// <summary>
        /// Returns true only when the name has none of the characters " : ? &lt; &gt; \ / | * and
        /// has an extension of 2 to 4 characters after its last dot. The argument must not be null,
        /// since Contains is called on it directly.
        /// </summary>
        public bool CheckBildfilnamn(string PsBildfilnamn)
        {
            // These are the characters Windows forbids in file names, and the path separators
            // among them also rule out any folder part.
            if (PsBildfilnamn.Contains(@"""")) return false;
            if (PsBildfilnamn.Contains(@":")) return false;
            if (PsBildfilnamn.Contains("?")) return false;
            if (PsBildfilnamn.Contains("<")) return false;
            if (PsBildfilnamn.Contains(">")) return false;
            if (PsBildfilnamn.Contains(@"\")) return false;
            if (PsBildfilnamn.Contains("/")) return false;
            if (PsBildfilnamn.Contains("|")) return false;
            if (PsBildfilnamn.Contains("*")) return false;
            // A name with no dot at all has no extension and is rejected before LastIndexOf could
            // return -1.
            if (PsBildfilnamn.Contains(".") == false) return false;
            // The count includes the dot itself, e.g. "scan.tiff" has length 9 and its last dot is
            // at index 4, so iExtension is 5 and the name passes, while "scan.c" gives 2 and
            // fails.
            int iExtension = PsBildfilnamn.Length - PsBildfilnamn.LastIndexOf(".");
            if (iExtension < 3) return false;
            if (iExtension > 5) return false;
            return true;
        }

        /// <summary>
        /// Returns true when at least one check failed. Messages are appended to whatever sFeltext
        /// already holds, so calling this twice on the same row repeats them. Every check runs even
        /// after an earlier failure, so all problems in the row are reported together.
        /// </summary>
        public Boolean AnyErrors()
        {
            Boolean lbAnyError = false;
            // These two become true only when their field is non-empty and valid, and either one
            // skips every check inside the later gate.
            Boolean lbInaktivering = false;
            Boolean lbÅterlämna = false;
            // Urval is optional: an empty value is never checked, and a non-empty one must be a
            // single 1, x or X.
            if (!string.IsNullOrEmpty(sUrval))
            {
                Regex RxUrval = new Regex("^[1|x|X]?$");
                if (!RxUrval.IsMatch(sUrval))
                {
                    // A newline goes in only when sFeltext already has text, so the first message
                    // starts without a blank line. The same pattern is used for every message
                    // below.
                    sFeltext = (string.IsNullOrEmpty(sFeltext) ? "" : sFeltext + "\n")
                        + "Urval ska anges med '1', 'x', 'X'  eller blankt.";
                    lbAnyError = true;
                }
            }
            if (!string.IsNullOrEmpty(sInaktivering))
            {
                Regex RxInaktivering = new Regex("^[1|x|X]?$");
                if (!RxInaktivering.IsMatch(sInaktivering))
                {
                    sFeltext = (string.IsNullOrEmpty(sFeltext) ? "" : sFeltext + "\n")
                        + "Inaktivering ska anges med '1', 'x', 'X'  eller blankt.";
                    lbAnyError = true;
                }
                else
                {
                    // An empty or invalid Inaktivering leaves the flag false, so the full set of
                    // checks still runs.
                    lbInaktivering = true;
                }
            }
            if (!string.IsNullOrEmpty(sÅterlämna))
            {
                Regex RxÅterlämna = new Regex("^[1|x|X]?$");
                if (!RxÅterlämna.IsMatch(sÅterlämna))
                {
                    sFeltext = (string.IsNullOrEmpty(sFeltext) ? "" : sFeltext + "\n")
                        + @"Återlämna ska anges med '1', 'x', 'X'  eller blankt.";
                    lbAnyError = true;
                }
                else
                {
                    lbÅterlämna = true;
                }
            }
            // FBKod is required, and when present it must be 2 to 5 word characters, e.g. "VMTRA"
            // passes while "V" or "VMTRAX" fails.
            if (string.IsNullOrEmpty(sFBKod))
            {
                sFeltext = (string.IsNullOrEmpty(sFeltext) ? "" : sFeltext + "\n")
                    + "FBKod saknas.";
                lbAnyError = true;
            }
            else
            {
                Regex RxFBKod = new Regex("^[\\w|åäöÅÄÖ]{2,5}$");
                if (!RxFBKod.IsMatch(sFBKod))
                {
                    sFeltext = (string.IsNullOrEmpty(sFeltext) ? "" : sFeltext + "\n")
                        + "FBKod ska vara 2-5 alfanumeriska tecken.";
                    lbAnyError = true;
                }
            }
            if (string.IsNullOrEmpty(sDokumentnummer))
            {
                sFeltext = (string.IsNullOrEmpty(sFeltext) ? "" : sFeltext + "\n")
                    + "Ritningsnr/Dokumentnr saknas.";
                lbAnyError = true;
            }
            else
            {
                // Besides word characters, the 3 to 27 characters may be space, hyphen, dot,
                // comma, slash or underscore, e.g. "A-123/4" passes.
                Regex RxDokumentnummer = new Regex("^[\\w|åäöÅÄÖ \\-.,/_]{3,27}$");
                if (!RxDokumentnummer.IsMatch(sDokumentnummer))
                {
                    sFeltext = (string.IsNullOrEmpty(sFeltext) ? "" : sFeltext + "\n")
                        + "Ritningsnr/Dokumentnr ska vara 3-27 alfanumeriska tecken.";
                    lbAnyError = true;
                }
            }
            if (string.IsNullOrEmpty(sBladnummer))
            {
                sFeltext = (string.IsNullOrEmpty(sFeltext) ? "" : sFeltext + "\n")
                    + "Bladnummer saknas.";
                lbAnyError = true;
            }
            else
            {
                // Only digits are accepted, between one and five of them, so "00012" passes and
                // "123456" or "12a" fails.
                Regex RxBladnummer = new Regex("^[0-9]{1,5}$");
                if (!RxBladnummer.IsMatch(sBladnummer))
                {
                    sFeltext = (string.IsNullOrEmpty(sFeltext) ? "" : sFeltext + "\n")
                        + "Bladnummer ska vara högst fem siffror.";
                    lbAnyError = true;
                }
            }
            if (string.IsNullOrEmpty(sDokumenttypkod))
            {
                sFeltext = (string.IsNullOrEmpty(sFeltext) ? "" : sFeltext + "\n")
                    + "Dokumenttypkod saknas.";
                lbAnyError = true;
            }
            else
            {
                // Dokumenttypkod has no character rule here, only the five-character maximum.
                if (sDokumenttypkod.Length > 5)
                {
                    sFeltext = (string.IsNullOrEmpty(sFeltext) ? "" : sFeltext + "\n")
                        + "Dokumenttypkod har fel längd, ska vara högst fem tecken.";
                    lbAnyError = true;
                }
            }
            if (!string.IsNullOrEmpty(sVersion))
            {
                // An empty Version is skipped, and a non-empty one may hold at most six letters,
                // digits or the listed punctuation, e.g. "B.2" passes.
                Regex RxVersion = new Regex(@"^[a-zåäö|A-ZÅÄÖ|0-9|.|,|\-|_|/|&]{0,6}$");
                if (!RxVersion.IsMatch(sVersion))
                {
                    sFeltext = (string.IsNullOrEmpty(sFeltext) ? "" : sFeltext + "\n")
                        + "Version ska anges som det är skrivet i ritningsdokumentet, upp till sex tecken.";
                    lbAnyError = true;
                }
            }
            // All checks from here on apply only to rows where neither Inaktivering nor Återlämna
            // was validly set.
            if (!lbInaktivering && !lbÅterlämna)
            {
                // The setting is read on each call. A missing key gives null, which matches
                // neither "BORIS" nor "BRA", so the checks for both values are skipped.
                if ((ConfigurationManager.AppSettings.Get("AppUsedIn") == "BORIS") && (!string.IsNullOrEmpty(sFbet)))
                {
                    // The pattern is M or F in either case, four digits, an optional hyphen and
                    // six digits, e.g. "M1234-567890" or "F1234567890".
                    Regex RxFbet = new Regex("^[f|F|m|M]{1}[0-9]{4}[-]?[0-9]{6}$");
                    if (!RxFbet.IsMatch(sFbet))
                    {
                        sFeltext = (string.IsNullOrEmpty(sFeltext) ? "" : sFeltext + "\n")
                            + @"Fbet ska ha formatet X9999999999 eller X9999-999999 där X är M eller F.";
                        lbAnyError = true;
                    }
                }
                if ((ConfigurationManager.AppSettings.Get("AppUsedIn") == "BRA") && (!string.IsNullOrEmpty(sRitningstyp)))
                {
                    // Only a single digit from 1 to 6 is accepted.
                    Regex RxRitningstyp = new Regex("^[1-6]?$");
                    if (!RxRitningstyp.IsMatch(sRitningstyp))
                    {
                        sFeltext = (string.IsNullOrEmpty(sFeltext) ? "" : sFeltext + "\n")
                            + "Tillåtna ritningstyper är 1-6.";
                        lbAnyError = true;
                    }
                }
                if (!string.IsNullOrEmpty(sErsätter))
                {
                    // The value is an FBKod, one comma and a Ritningsnr, using the same character
                    // rules as the FBKod and Dokumentnummer checks above.
                    Regex RxErsätter = new Regex("^[\\w|åäöÅÄÖ]{2,5},{1}[\\w|åäöÅÄÖ \\-.,/_]{3,27}$");
                    if (!RxErsätter.IsMatch(sErsätter))
                    {
                        sFeltext = (string.IsNullOrEmpty(sFeltext) ? "" : sFeltext + "\n")
                            + @"Ersätter ska ha formatet 'FBKod,Ritningsnr', där FBKod har 2-5 tecken och Ritningsnr har 3-27 tecken. Ex 'VMTRA,1234567'";
                        lbAnyError = true;
                    }
                }
                if (string.IsNullOrEmpty(sBladbenämning))
                {
                    sFeltext = (string.IsNullOrEmpty(sFeltext) ? "" : sFeltext + "\n")
                        + "Bladbenämning saknas.";
                    lbAnyError = true;
                }
                else
                {
                    // Bladbenämning is required here, with at most 254 characters.
                    if (sBladbenämning.Length > 254)
                    {
                        sFeltext = (string.IsNullOrEmpty(sFeltext) ? "" : sFeltext + "\n")
                            + "Bladbenämning har fel längd, ska vara högst 254 tecken.";
                        lbAnyError = true;
                    }
                }
                if (!string.IsNullOrEmpty(sVersionsdatum))
                {
                    DateTime dTVersionsDatum;
                    // The value must be exactly six digits read as year, month and day. A month
                    // above 12, or a day past the end of its month, makes TryParseExact fail.
                    if (!DateTime.TryParseExact(sVersionsdatum, "yyMMdd", CultureInfo.CurrentCulture, DateTimeStyles.None, out dTVersionsDatum))
                    {
                        sFeltext = (string.IsNullOrEmpty(sFeltext) ? "" : sFeltext + "\n")
                            + "Versionsdatum ska vara på formatet ÅÅMMDD.";
                        lbAnyError = true;
                    }
                }
                if (string.IsNullOrEmpty(sFormatkod))
                {
                    sFeltext = (string.IsNullOrEmpty(sFeltext) ? "" : sFeltext + "\n")
                        + "Formatkod saknas.";
                    lbAnyError = true;
                }
                else
                {
                    // Formatkod is required and must be a single character from the listed set.
                    Regex RxFormatkod = new Regex(@"^([0-5|SX]){1}$");
                    if (!RxFormatkod.IsMatch(sFormatkod))
                    {
                        sFeltext = (string.IsNullOrEmpty(sFeltext) ? "" : sFeltext + "\n")
                            + "Formatkod ska vara 0,1,2,3,4,5,S eller X";
                        lbAnyError = true;
                    }
                }
                if (!string.IsNullOrEmpty(sFörsvarssekretess))
                {
                    // This field is optional. A single space is not empty, so it reaches the regex
                    // and is accepted, like 0, 1, x or X.
                    Regex RxFörsvarssekretess = new Regex("^[01xX ]?$");
                    if (!RxFörsvarssekretess.IsMatch(sFörsvarssekretess))
                    {
                        sFeltext = (string.IsNullOrEmpty(sFeltext) ? "" : sFeltext + "\n")
                            + "Försvarssekretess ska anges med '1', 'x', 'X', '0'  eller blankt.";
                        lbAnyError = true;
                    }
                }
                // These two secrecy fields are checked only when AppUsedIn is "BORIS", and they
                // follow the same one-character rule as Försvarssekretess.
                if ((ConfigurationManager.AppSettings.Get("AppUsedIn") == "BORIS"))
                {
                    if (!string.IsNullOrEmpty(sAffärssekretess))
                    {
                        Regex RxAffärssekretess = new Regex("^[01xX ]?$");
                        if (!RxAffärssekretess.IsMatch(sAffärssekretess))
                        {
                            sFeltext = (string.IsNullOrEmpty(sFeltext) ? "" : sFeltext + "\n")
                                + "Affärssekretess ska anges med '1', 'x', 'X', '0'  eller blankt.";
                            lbAnyError = true;
                        }
                    }
                    if (!string.IsNullOrEmpty(sFöretagsinternt))
                    {
                        Regex RxFöretagsinternt = new Regex("^[01xX ]?$");
                        if (!RxFöretagsinternt.IsMatch(sFöretagsinternt))
                        {
                            sFeltext = (string.IsNullOrEmpty(sFeltext) ? "" : sFeltext + "\n")
                                + "Företagsinternt ska anges med '1', 'x', 'X', '0'  eller blankt.";
                            lbAnyError = true;
                        }
                    }
                }
                if (string.IsNullOrEmpty(sObjektillhörighetFbet))
                {
                    sFeltext = (string.IsNullOrEmpty(sFeltext) ? "" : sFeltext + "\n")
                        + "Objektillhörighet Fbet saknas.";
                    lbAnyError = true;
                }
                else
                {
                    // The value is a comma-separated list, and each entry must match the same Fbet
                    // pattern as the Fbet field.
                    Regex RxObjektillhörighetFbet = new Regex("^[f|F|m|M]{1}[0-9]{4}[-]?[0-9]{6}$");
                    string lsUseText;
                    string lsObjektillhörighetFbet = sObjektillhörighetFbet;
                    // For "F1234567890,M1234-567890" the loop checks "F1234567890", drops it and
                    // its comma, and the remainder "M1234-567890" is checked after the loop.
                    if (lsObjektillhörighetFbet.Contains(","))
                    {
                        while (lsObjektillhörighetFbet.Contains(","))
                        {
                            int liPos = lsObjektillhörighetFbet.IndexOf(",");
                            lsUseText = lsObjektillhörighetFbet.Substring(0, liPos);
                            // An empty entry, as between two adjacent commas, fails the pattern.
                            // Each failing entry appends the message again, so several bad entries
                            // give repeated lines.
                            if (RxObjektillhörighetFbet.IsMatch(lsUseText) == false)
                            {
                                sFeltext = (string.IsNullOrEmpty(sFeltext) ? "" : sFeltext + "\n")
                                    + @"Objekttillhörighet (fbet) ska ha formatet X9999999999 eller X9999-999999 där X är M eller F. Varje fbet separeras med ','-tecken.";
                                lbAnyError = true;
                            }
                            lsObjektillhörighetFbet = lsObjektillhörighetFbet.Substring(liPos + 1);
                        }
                        // An empty remainder is skipped, so a trailing comma does not count as an
                        // error.
                        if (!string.IsNullOrEmpty(lsObjektillhörighetFbet))
                            if (RxObjektillhörighetFbet.IsMatch(lsObjektillhörighetFbet) == false)
                            {
                                sFeltext = (string.IsNullOrEmpty(sFeltext) ? "" : sFeltext + "\n")
                                    + @"Objekttillhörighet (fbet) ska ha formatet X9999999999 eller X9999-999999 där X är M eller F. Varje fbet separeras med ','-tecken.";
                                lbAnyError = true;
                            }
                    }
                    else
                    {
                        if (RxObjektillhörighetFbet.IsMatch(sObjektillhörighetFbet) == false)
                        {
                            sFeltext = (string.IsNullOrEmpty(sFeltext) ? "" : sFeltext + "\n")
                                + @"Objekttillhörighet (fbet) ska ha formatet X9999999999 eller X9999-999999 där X är M eller F. Varje fbet separeras med ','-tecken.";
                            lbAnyError = true;
                        }
                    }
                }

                // Bildfilnamn is optional and may list several names separated by commas. Each
                // name is checked for length first and then by CheckBildfilnamn.
                if (!string.IsNullOrEmpty(sBildfilnamn))
                {
                    string lsUseText;
                    string lsBildfilnamn = sBildfilnamn;

                    if (lsBildfilnamn.Contains(","))
                    {
                        while (lsBildfilnamn.Contains(","))
                        {
                            int liPos = lsBildfilnamn.IndexOf(",");
                            lsUseText = lsBildfilnamn.Substring(0, liPos);
                            // The else means a name longer than 64 characters gets only the length
                            // message, not the format message as well.
                            if (lsUseText.Length > 64)
                            {
                                sFeltext = (string.IsNullOrEmpty(sFeltext) ? "" : sFeltext + "\n")
                                    + "Bildfilnamn är för långt, högst 64 tecken är tillåtet.";
                                lbAnyError = true;
                            }
                            else if (CheckBildfilnamn(lsUseText) == false)
                            {
                                // An empty entry between two commas lands here, because it has no
                                // dot and CheckBildfilnamn rejects it.
                                sFeltext = (string.IsNullOrEmpty(sFeltext) ? "" : sFeltext + "\n")
                                    + "Bildfilnamn är felaktigt: Filnamn enligt Windows standard, utan bibliotek, är tillåtna. Maxlängd: 64 tecken varav filextension med högst 4 tecken. Flera separeras med ','.";
                                lbAnyError = true;
                            }
                            // Cutting past the comma moves the loop on to the next name, and the
                            // loop ends once no comma is left.
                            lsBildfilnamn = lsBildfilnamn.Substring(liPos + 1);
                        }
                        // The last name after the final comma is checked the same way, but an
                        // empty remainder from a trailing comma is skipped.
                        if (lsBildfilnamn.Length > 64)
                        {
                            sFeltext = (string.IsNullOrEmpty(sFeltext) ? "" : sFeltext + "\n")
                                + "Bildfilnamn är för långt, högst 64 tecken är tillåtet.";
                            lbAnyError = true;
                        }
                        else if (!string.IsNullOrEmpty(lsBildfilnamn))
                            if (CheckBildfilnamn(lsBildfilnamn) == false)
                            {
                                sFeltext = (string.IsNullOrEmpty(sFeltext) ? "" : sFeltext + "\n")
                                    + "Bildfilnamn är felaktigt: Filnamn enligt Windows standard, utan bibliotek, är tillåtna. Maxlängd: 64 tecken varav filextension med högst 4 tecken. Flera separeras med ','.";
                                lbAnyError = true;
                            }
                    }
                    else
                    {
                        // With no comma the whole value is one name, and the outer IsNullOrEmpty
                        // check has already ruled out an empty one.
                        if (lsBildfilnamn.Length > 64)
                        {
                            sFeltext = (string.IsNullOrEmpty(sFeltext) ? "" : sFeltext + "\n")
                                + "Bildfilnamn är för långt, högst 64 tecken är tillåtet.";
                            lbAnyError = true;
                        }
                        else if (CheckBildfilnamn(lsBildfilnamn) == false)
                        {
                            sFeltext = (string.IsNullOrEmpty(sFeltext) ? "" : sFeltext + "\n")
                                + "Bildfilnamn är felaktigt: Filnamn enligt Windows standard, utan bibliotek, är tillåtna. Maxlängd: 64 tecken varav filextension med högst 4 tecken. Flera separeras med ','.";
                            lbAnyError = true;
                        }
                    }
                }
                if (!string.IsNullOrEmpty(sÖverliggande))
                {
                    // The pattern allows commas inside the Ritningsnr part, so it cannot tell
                    // where one pair ends and the next begins. The parity count below covers that.
                    Regex RxÖverliggande = new Regex("^([\\w|åäöÅÄÖ]{2,5},{1}[\\w|åäöÅÄÖ \\-.,/_]{3,27},?)+$");
                    if (!RxÖverliggande.IsMatch(sÖverliggande))
                    {
                        sFeltext = (string.IsNullOrEmpty(sFeltext) ? "" : sFeltext + "\n")
                            + @"Överliggande ska ha formatet 'FBKod,Ritningsnr', där FBKod har 2-5 tecken och Ritningsnr har 3-27 tecken. Flera överliggande separeras med ','. Ex 'VMTRA,1234567,VMTRA,3456789'";
                        lbAnyError = true;
                    }
                    else
                    {
                        // "VMTRA,1234567,VMTRA" matches the pattern as one pair with Ritningsnr
                        // "1234567,VMTRA", but it splits into 3 parts, and an odd count is
                        // reported. "VMTRA,1234567,VMTRA,3456789" gives 4 and passes.
                        // RemoveEmptyEntries keeps a trailing comma from adding a part.
                        char[] delimiterChars = { ',' };
                        string[] lsParts = sÖverliggande.Split(delimiterChars,
                            StringSplitOptions.RemoveEmptyEntries);
                        if (lsParts.Length % 2 == 1)
                        {
                            sFeltext = (string.IsNullOrEmpty(sFeltext) ? "" : sFeltext + "\n")
                                + @"Överliggande ska vara ett eller flera 'FBKod,Ritningsnr'-par där FBKod har 2-5 tecken och Ritningsnr har 3-27 tecken. Flera överliggande separeras med ','. Ex 'VMTRA,1234567,VMTRA,3456789'";
                            lbAnyError = true;
                        }
                    }
                }
            }
            // The result is true if any check failed, and the details are the accumulated lines in
            // sFeltext.
            return lbAnyError;
        }
    }
}
