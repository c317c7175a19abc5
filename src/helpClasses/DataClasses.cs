using System;

namespace GALRIRO.helpClasses
{
  /// <summary>O-post</summary>
  class O_Post
  {
    /// <summary>
    /// Id comes from the object's default hash code, so it is not guaranteed to be unique between
    /// records.
    /// </summary>
    public int Id { get; set; }
    public string sPosttyp { get; set; }
    public string sUtvaldFBkod { get; set; }
    public string sUtvaldDokumentnummer { get; set; }
    public string sOverliggandeFBkod { get; set; }
    public string sOverliggandeDokumentnummer { get; set; }

    /// <summary>Konstruktor som skapar en O-post med de värden som anges. Inga spec-tecken finns med, då sträng-hanteringen förenklas av detta.</summary>
    /// <param name="sTransfilLine">En sträng som läses in från en transaktionsfil. Beroende på postType kommer vissa tecken att flyttas om</param>
    /// <param name="postType">Hanterad som enum: 0 fungerar som O-post, 1 fungerar som U-post. Standard är noll</param>
    /// <returns>En O-klass</returns>
    public O_Post(string sTransfilLine, int postType = Constants.constO_post)
    {
      //Generera Id
      Id = this.GetHashCode();

      // A postType other than 0 or 1 leaves every field null.
      if (postType == Constants.constO_post)
      {
        // Fixed columns: type at 0, FB code at 1-5, document number at 6-32, parent FB code at
        // 33-37, parent document number from 38 to the end. A line shorter than 38 characters
        // throws ArgumentOutOfRangeException.
        sPosttyp = sTransfilLine.Substring(0, 1);
        sUtvaldFBkod = sTransfilLine.Substring(1, 5).Trim().ToUpper();
        sUtvaldDokumentnummer = sTransfilLine.Substring(6, 27).Trim();
        sOverliggandeFBkod = sTransfilLine.Substring(33, 5).Trim().ToUpper();
        sOverliggandeDokumentnummer = sTransfilLine.Substring(38, sTransfilLine.Length - 38).Trim();
      }
      else if (postType == Constants.constU_post)
      {
        // A U-line is read from the child's side, so its two column pairs are swapped when it
        // becomes an O-post.
        sPosttyp = "O";                                               //Hårdkoda posttypen, den är inte med i U-posten
        sUtvaldFBkod = sTransfilLine.Substring(33, 5).Trim().ToUpper();
        sUtvaldDokumentnummer = sTransfilLine.Substring(38, 27).Trim();
        sOverliggandeFBkod = sTransfilLine.Substring(1, 5).Trim().ToUpper();
        sOverliggandeDokumentnummer = sTransfilLine.Substring(6, 27).Trim();
      }
    }

    /// <summary>Skapar en O-post  med de värden som anges. Posttypen är redan satt till 'O'</summary>
    /// <param name="psUtvaldFBkod">String</param>
    /// <param name="psUtvaldDokumentnummer">String</param>
    /// <param name="psOverliggandeFBkod">String</param>
    /// <param name="psOverliggandeDokumentnummer">String</param>
    /// <returns>En O-klass</returns>
    public O_Post(string psUtvaldFBkod, string psUtvaldDokumentnummer, string psOverliggandeFBkod, string psOverliggandeDokumentnummer)
    {
      //Generera Id
      Id = this.GetHashCode();

      sPosttyp = "O";
      // Codes are upper-cased here as in the parsing constructor, so both ways of building a
      // record compare alike. A null argument throws.
      sUtvaldFBkod = psUtvaldFBkod.ToUpper();
      sUtvaldDokumentnummer = psUtvaldDokumentnummer;
      sOverliggandeFBkod = psOverliggandeFBkod.ToUpper();
      sOverliggandeDokumentnummer = psOverliggandeDokumentnummer;

    }

    /// <summary>Formatterar en rad av en O_Post på ett formell sätt enligt hur radformatet förväntas se ut</summary>
    /// <param name="o_Post">O_Post</param>
    /// <returns>En lång sträng som representerar O-posten som utskrivbar rad i textfil</returns>
    public string getO_Post_Row(O_Post o_Post)
    {
      // Row width is 1+5+27+5+27 = 65. PadRight never truncates, so a longer value widens the row
      // and shifts every later column.
      return o_Post.sPosttyp +
             o_Post.sUtvaldFBkod.PadRight(5) +             //Vid utskrift ska FB-koden vara 5 tecken lång, justera ut med blanksteg efter
             o_Post.sUtvaldDokumentnummer.PadRight(27) +
             o_Post.sOverliggandeFBkod.PadRight(5) +        //FB-koden ska vara 5 tecken lång, justera ut med blanksteg efter
             o_Post.sOverliggandeDokumentnummer.PadRight(27);
    }
  }

  /// <summary>L-post</summary>
  class L_Post
  {
    public int Id { get; set; }
    public string sPosttyp { get; set; }
    public string sFBkod { get; set; }
    public string sDokumentnummer { get; set; }
    public string sBladnummer { get; set; }
    public string sVersion { get; set; }
    public string sDokumenttypkod { get; set; }
    public string sAterlamningsDatum { get; set; }
    public string sUppdragsnummer { get; set; }

    /// <summary>Konstruktor som skapar en L-post med de värden som anges.</summary>
    /// <param name="psFBkod">String</param>
    /// <param name="psDokumentnummer">String</param>
    /// <param name="psBladnummer">String</param>
    /// <param name="psVersion">String</param>
    /// <param name="psDokumenttypkod">String</param>
    /// <param name="psAterlamningsDatum">String</param>
    /// <param name="psUppdragsnummer">String</param>
    /// <returns>En L-klass</returns>
    public L_Post(string psFBkod, string psDokumentnummer, string psBladnummer, string psVersion, string psDokumenttypkod, string psAterlamningsDatum, string psUppdragsnummer)
    {
      //Generera Id
      Id = this.GetHashCode();

      sPosttyp = "L";
      sFBkod = psFBkod.ToUpper();
      sDokumentnummer = psDokumentnummer;
      // An empty or null sheet number becomes "00001". Otherwise it is left-padded with zeros,
      // e.g. "7" becomes "00007". A value longer than 5 characters is kept as is.
      if (string.IsNullOrEmpty(psBladnummer))
        sBladnummer = "00001";
      else
        sBladnummer = psBladnummer.PadLeft(5, '0');
      // Version and document type code are not null-checked and throw on null.
      sVersion = psVersion.ToUpper();
      sDokumenttypkod = psDokumenttypkod.ToUpper();
      sAterlamningsDatum = psAterlamningsDatum;
      sUppdragsnummer = psUppdragsnummer;
    }

    /// <summary>Konstruktor som skapar en L-post med de värden som anges. Inga spec-tecken finns med, då sträng-hanteringen förenklas av detta.</summary>
    /// <param name="sTransfilLine">En sträng som läses in från en transaktionsfil</param>
    /// <returns>En L-klass</returns>
    public L_Post(string sTransfilLine)
    {
      //Generera Id
      Id = this.GetHashCode();

      // This needs a line of at least 63 characters, since the last field is read at 55-62. A
      // shorter line throws.
      sPosttyp = sTransfilLine.Substring(0, 1);
      sFBkod = sTransfilLine.Substring(1, 5).Trim().ToUpper();
      sDokumentnummer = sTransfilLine.Substring(6, 27).Trim();
      // The sheet number is not zero-padded on this path, unlike the other constructor. The
      // padding to 5 on output is on the right.
      sBladnummer = sTransfilLine.Substring(33, 5).Trim();
      sVersion = sTransfilLine.Substring(38, 6).Trim().ToUpper();
      sDokumenttypkod = sTransfilLine.Substring(44, 5).Trim().ToUpper();
      sAterlamningsDatum = sTransfilLine.Substring(49, 6).Trim();
      sUppdragsnummer = sTransfilLine.Substring(55, 8).Trim();
    }

    /// <summary>Formatterar på rad av en L_Post på ett formell sätt enligt hur radformatet förväntas se ut</summary>
    /// <param name="l_Post">L_Post</param>
    /// <returns>En lång sträng som representerar L-posten som utskrivbar rad i textfil</returns>
    public string getL_Post_Row(L_Post l_Post)
    {
      // "yyMMdd" is always 6 characters, matching the 6-character date column read at 49.
      string sPostAterlamningsdatum = System.DateTime.Now.ToString("yyMMdd");       //Alltid dagens datum i utskrift

      // Row width is 1+5+27+5+6+5+6+8 = 63, the same layout the parsing constructor reads.
      return l_Post.sPosttyp +
             l_Post.sFBkod.PadRight(5) +             //Vid utskrift ska FB-koden vara 5 tecken lång, justera ut med blanksteg efter
             l_Post.sDokumentnummer.PadRight(27) +
             l_Post.sBladnummer.PadRight(5) +
             l_Post.sVersion.PadRight(6) +
             l_Post.sDokumenttypkod.PadRight(5) +
             sPostAterlamningsdatum +   //Alltid det aktuella DatumTid i utskriften, inte det som anges på posten i sig
             l_Post.sUppdragsnummer.PadRight(8);
    }

  }

  /// <summary>U-post</summary>
  class U_Post
  {
    public int Id { get; set; }
    public string sPosttyp { get; set; }
    public string sUtvaldFBkod { get; set; }
    public string sUtvaldDokumentnummer { get; set; }
    public string sUnderliggandeFBkod { get; set; }
    public string sUnderliggandeDokumentnummer { get; set; }

    /// <summary>
    /// The layout matches an O-line. The last field runs from 38 to the end of the line, so the
    /// line must be at least 38 characters long.
    /// </summary>
    public U_Post(string sTransfilLine)
    {
      //Generera Id
      Id = this.GetHashCode();

      sPosttyp = sTransfilLine.Substring(0, 1);
      sUtvaldFBkod = sTransfilLine.Substring(1, 5).Trim().ToUpper();
      sUtvaldDokumentnummer = sTransfilLine.Substring(6, 27).Trim();
      sUnderliggandeFBkod = sTransfilLine.Substring(33, 5).Trim().ToUpper();
      sUnderliggandeDokumentnummer = sTransfilLine.Substring(38, sTransfilLine.Length - 38).Trim();
    }
  }

  /// <summary>F-post</summary>
  class F_Post
  {
    public int Id { get; set; }
    public string sPosttyp { get; set; }
    public string sRutaNummer { get; set; }
    public string sBildfilnamn { get; set; }
    public string sDigitaltFormat { get; set; }
    public string sDigitalVersion { get; set; }
    public string sLangtBildfilnamn { get; set; }

    /// <summary>Konstruktor som skapar en F-post med de värden som anges.</summary>
    /// <param name="psBildfilnamn">String</param>
    /// <param name="psLangtBildfilnamn">String</param>
    /// <returns>En F-klass</returns>
    public F_Post(string psBildfilnamn, string psLangtBildfilnamn)
    {
      //Generera Id
      Id = this.GetHashCode();

      // Only the long image file name is taken from the arguments; every other field is blank, so
      // output gets spaces in those columns.
      sPosttyp = "F";
      sRutaNummer = "";
      sBildfilnamn = "";
      sDigitaltFormat = "";
      sDigitalVersion = "";
      sLangtBildfilnamn = psLangtBildfilnamn.Trim();
    }

    /// <summary>Konstruktor som skapar en F-post med de värden som anges.</summary>
    /// <param name="sTransfilLine">String som innehåller allt som ska parsas ihop som en F-post</param>
    /// <returns>En F-klass</returns>
    public F_Post(string sTransfilLine)
    {
      //Generera Id
      Id = this.GetHashCode();

      // The line must be at least 64 characters long. The long file name is everything from 64
      // onward and may be empty.
      sPosttyp = sTransfilLine.Substring(0, 1);
      sRutaNummer = sTransfilLine.Substring(1, 1).Trim();
      sBildfilnamn = sTransfilLine.Substring(2, 32).Trim();
      sDigitaltFormat = sTransfilLine.Substring(34, 20).Trim();
      sDigitalVersion = sTransfilLine.Substring(54, 10).Trim();
      sLangtBildfilnamn = sTransfilLine.Substring(64, sTransfilLine.Length - 64).Trim();

      //Använd bildnamnet i langtBildfilnamn för det utskrivna filnamnet istället för standardbildnamn om det innehåller ett längre filnamn än 2 tecken
      if (sLangtBildfilnamn.Length > 2)
        sBildfilnamn = sLangtBildfilnamn;
    }

    /// <summary>Formatterar på rad av en f_Post på ett formell sätt enligt hur radformatet förväntas se ut</summary>
    /// <param name="f_Post">f_Post</param>
    /// <returns>En lång sträng som representerar f-posten som utskrivbar rad i textfil</returns>
    public string getF_Post_Row(F_Post f_Post)
    {
      // Nominal row width is 1+1+32+20+10+64 = 128. The image file name, which a parsed long name
      // replaces, is cut to its 32 columns; the final 64-character padding makes the row at least
      // 128 characters long.
      return f_Post.sPosttyp +
             f_Post.sRutaNummer.PadRight(1) +
             f_Post.sBildfilnamn.PadRight(32).Substring(0, 32) +
             f_Post.sDigitaltFormat.PadRight(20) +
             f_Post.sDigitalVersion.PadRight(10) +
             f_Post.sLangtBildfilnamn.PadRight(64);
    }
  }
}
