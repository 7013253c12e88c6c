/*
 * Tests of the screen's refusals, error messages and setting-driven branches, using the same
 * Screen helper. Each error is one list item on the page, read as its field or screen followed by
 * the message code. Rows in ZZSETTING, ZZLIVEBLOCK, ZZDOCSRIGHT and ZZCDF switch the branches
 * under test.
 */
using Xunit;

namespace UID02103A.Tests
{
  /// <summary>
  /// The rules, branches and error paths behind what the screen does.
  /// </summary>
  public class RuleTests
  {
    [Fact]
    public void AddNewWithoutCodeAndNameGivesDataMissForEach()
    {
      Screen screen = new Screen().Open().Post("DEFAULT", "ADDNEW");
      // A code of a single space is refused like the empty name. Both errors appear in field
      // order, the status stays ADDNEW, and no row is written.
      screen.Post("ADDNEW", "VIEW", "Txt_CLASSTM_CLASS_CODE", " ", "Txt_CLASSTM_CLASS_NAME01", "");
      Assert.Equal(new[] { "CLASS_CODE DataMiss", "CLASS_NAME01 DataMiss" }, screen.Errors);
      Assert.Equal("ADDNEW", screen["ZZVIEW_STATUS_CODE"]);
      Assert.Empty(Screen.Column("SELECT CLASS_CODE FROM CLASSTM"));
    }

    [Fact]
    public void AddNewOfAnExistingCodeGivesDataExist()
    {
      Screen screen = new Screen(JobTests.CLASSES).Open().Post("DEFAULT", "ADDNEW");
      // The existing A1 row must keep its name Alpha.
      screen.Post("ADDNEW", "VIEW", "Txt_CLASSTM_CLASS_CODE", "A1", "Txt_CLASSTM_CLASS_NAME01", "Other");
      Assert.Equal(new[] { "CLASS_CODE DataExist A1" }, screen.Errors);
      Assert.Equal(new[] { "Alpha" }, Screen.Column("SELECT CLASS_NAME01 FROM CLASSTM WHERE CLASS_CODE = 'A1'"));
    }

    [Fact]
    public void UpdateAndDeleteOfAMissingCodeGiveDataNotFd()
    {
      Screen screen = new Screen(JobTests.CLASSES).Open();
      // Z9 is not seeded. The final count of rows without a change date staying at 3 shows that no
      // row was touched.
      screen.Post("UPDATE", "VIEW", "Txt_CLASSTM_CLASS_CODE", "Z9", "Txt_CLASSTM_CLASS_NAME01", "None");
      Assert.Equal(new[] { "CLASS_CODE DataNotFd" }, screen.Errors);
      screen.Post("DELETE", "VIEW", "Txt_CLASSTM_CLASS_CODE", "Z9");
      Assert.Equal(new[] { "CLASS_CODE DataNotFd" }, screen.Errors);
      Assert.Equal(new[] { "3" }, Screen.Column("SELECT COUNT(*) FROM CLASSTM WHERE ZCHG_DATE IS NULL"));
    }

    [Fact]
    public void BrowsingPastTheEndsGivesDataEofDataBofAndOnAnEmptyTableDataBlank()
    {
      // FIRST on an empty table gives DataBlank.
      Screen empty = new Screen().Open().Post("RETRIEVE;FIRST", "VIEW");
      Assert.Equal(new[] { "CLASS_CODE DataBlank DataBlank" }, empty.Errors);
      // Going past the last row gives DataEOF and keeps C3; going before the first gives DataBOF
      // and keeps A1.
      Screen screen = new Screen(JobTests.CLASSES).Open().Post("RETRIEVE;LAST", "VIEW").Post("RETRIEVE;NEXT", "VIEW");
      Assert.Equal(new[] { "CLASS_CODE DataEOF DataEOF" }, screen.Errors);
      Assert.Equal("C3", screen.Code);
      screen.Post("RETRIEVE;FIRST", "VIEW").Post("RETRIEVE;PREV", "VIEW");
      Assert.Equal(new[] { "CLASS_CODE DataBOF DataBOF" }, screen.Errors);
      Assert.Equal("A1", screen.Code);
    }

    [Fact]
    public void OrderByAscNoBrowsesInReverse()
    {
      // With ZZOrderByAsc set to NO the order flips: FIRST is C3, NEXT B2, PREV back to C3, LAST
      // A1.
      Screen screen = new Screen(JobTests.CLASSES, "INSERT INTO ZZSETTING VALUES ('ZZOrderByAsc', 'NO')").Open();
      Assert.Equal("C3", screen.Post("RETRIEVE;FIRST", "VIEW").Code);
      Assert.Equal("B2", screen.Post("RETRIEVE;NEXT", "VIEW").Code);
      Assert.Equal("C3", screen.Post("RETRIEVE;PREV", "VIEW").Code);
      Assert.Equal("A1", screen.Post("RETRIEVE;LAST", "VIEW").Code);
    }

    [Fact]
    public void LogonWithoutAddNewUpdateOrDeleteRightIsRefused()
    {
      // GUEST holds only the ACCESS right, so the screen opens but every change is refused.
      Screen screen = new Screen(JobTests.CLASSES, "INSERT INTO ZZLIVEBLOCK VALUES ('GUEST', 'GUEST', 'EN')",
          "INSERT INTO ZZDOCSRIGHT VALUES ('UID02103A', 'GUEST', 'ACCESS')");
      // The ADDNEW event rides in the opening query, with no page before it.
      screen.Open("ZZLiveBlock=GUEST&ZZEventArgs=ADDNEW&ZZEventStatus=VIEW&Txt_CLASSTM_CLASS_CODE=N1&Txt_CLASSTM_CLASS_NAME01=New");
      Assert.Equal(new[] { "UID02103A NotAddnewRight" }, screen.Errors);
      screen.Post("UPDATE", "VIEW", "Txt_CLASSTM_CLASS_CODE", "A1", "Txt_CLASSTM_CLASS_NAME01", "Changed");
      Assert.Equal(new[] { "UID02103A NotUpdateRight" }, screen.Errors);
      // DELETE posts the fields left by the refused update, so its code is A1.
      screen.Post("DELETE", "VIEW");
      Assert.Equal(new[] { "UID02103A NotDeleteRight" }, screen.Errors);
      // All three rows must be unchanged after the three refusals.
      Assert.Equal(new[] { "A1 Alpha", "B2 Beta", "C3 Gamma" }, Screen.Column("SELECT CLASS_CODE || ' ' || CLASS_NAME01 FROM CLASSTM ORDER BY 1"));
    }

    [Fact]
    public void LookupOnAnyColumnMatchesTheName()
    {
      Screen screen = new Screen(JobTests.CLASSES).Open();
      // Any-column lookup is on without a ZZSETTING row, so "amm" finds Gamma by its name.
      screen.Post("RETRIEVE;LOOKUP", "VIEW", "Txt_Quick_Search", "amm");
      Assert.Equal("C3", screen.Code);
      Assert.Equal(new[] { ">C3" }, screen.Grid);
    }

    [Fact]
    public void ActiveTabAfterALookupWithoutColumnOptionFindsTheClass()
    {
      Screen screen = new Screen(JobTests.CLASSES, "INSERT INTO ZZSETTING VALUES ('ZZLOOKUP_ANY_COLUMN', 'NO')").Open();
      // Any-column lookup is off and no column is chosen, yet "B2" still finds the class.
      screen.Post("RETRIEVE;LOOKUP", "VIEW", "Txt_Quick_Search", "B2", "Txt_Quick_Field", "");
      Assert.Equal("B2", screen.Code);
      screen.Post("RETRIEVE;ACTIVETAB", "VIEW", "Txt_Quick_Search", "");
      Assert.Equal("B2", screen.Code);
      Assert.Equal("", screen["Txt_Quick_Field"]);
      Assert.Equal(new[] { "A1", ">B2", "C3" }, screen.Grid);
    }

    [Fact]
    public void CustomFieldsBecomeDateCheckFloatAndTextControls()
    {
      // Custom fields of types D, L, N and blank become date, checkbox, number and text inputs.
      // COLUMN_NULLABLE 'N' adds the compulsory star, and the empty name of NOTE takes its caption
      // from LABEL_ID.
      Screen screen = new Screen("INSERT INTO ZZCDF (UID_CODE, CDF_CODE, CDF_NAME01, CDF_TP_CODE, COLUMN_NULLABLE, LABEL_ID, ORDINAL) VALUES "
          + "('UID02103A', 'DAY', 'Day', 'D', 'N', '', 4), ('UID02103A', 'OK', 'Ok', 'L', 'Y', '', 3), "
          + "('UID02103A', 'QTY', 'Qty', 'N', 'Y', '', 2), ('UID02103A', 'NOTE', '', '', 'Y', 'lbl_CLASS_NAME01', 1)").Open();
      Assert.Contains("<th>Day <b class=\"ZZCompulsory\">*</b></th><td><input type=\"date\" name=\"Txt_CDF_DAY\"", screen.Page);
      Assert.Contains("<th>Ok</th><td><input type=\"checkbox\" name=\"Txt_CDF_OK\"", screen.Page);
      Assert.Contains("<th>Qty</th><td><input type=\"number\" name=\"Txt_CDF_QTY\"", screen.Page);
      Assert.Contains("<th>Class name</th><td><input type=\"text\" name=\"Txt_CDF_NOTE\"", screen.Page);
    }
  }
}
