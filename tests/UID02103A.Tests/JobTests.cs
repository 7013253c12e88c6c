/*
 * End-to-end tests of the class screen. Each test seeds a fresh SQLite database through Screen's
 * constructor, which takes SQL strings. It then drives WebHost.Program.Serve the way a browser
 * would: every Post resends the previous page's fields along with an event. Assertions read input
 * values, grid rows and error list items back out of the returned HTML. The last test skips the
 * page and calls the model's Search directly.
 */
using System.Linq;
using Dot.StreamObject;
using Ixlelin.UserPanel;
using Xunit;

namespace UID02103A.Tests
{
  /// <summary>
  /// What the screen does for its user, one test each, through requests as the web host makes them.
  /// </summary>
  public class JobTests
  {
    /// <summary>
    /// Three classes whose codes and names sort in the same order, so browsing runs A1, B2, C3;
    /// RuleTests reuses these rows.
    /// </summary>
    public const string CLASSES = "INSERT INTO CLASSTM (CLASS_CODE, CLASS_NAME01) VALUES ('A1', 'Alpha'), ('B2', 'Beta'), ('C3', 'Gamma')";
    // K25 down to K10, inserted out of code order: more than one grid page.
    public const string K_CLASSES = "WITH RECURSIVE n(i) AS (SELECT 25 UNION ALL SELECT i - 1 FROM n WHERE i > 10) "
        + "INSERT INTO CLASSTM (CLASS_CODE, CLASS_NAME01) SELECT 'K' || i, 'Class ' || i FROM n";

    [Fact]
    public void OpenShowsFormLookupCaptionsToolbarAndOnePageOfTheGrid()
    {
      // K_CLASSES inserts 16 rows, K25 down to K10. The codes compare as text, so K10 comes first:
      // page one holds K10 to K24 (15 rows), which leaves K25 alone on page two.
      Screen screen = new Screen(K_CLASSES).Open();
      Assert.Contains("<th>Class code <b class=\"ZZCompulsory\">*</b></th>", screen.Page);
      Assert.Equal("ZZLOOKUP_ANY_COLUMN", screen["Txt_Quick_Field"]);
      Assert.Contains(">Security code 1: </span>", screen.Page);
      Assert.Contains(">Added by: </span>", screen.Page);
      Assert.Contains(">First</button>", screen.Page);
      Assert.Equal(15, screen.Grid.Count);
      Assert.Equal("K10", screen.Grid[0]);
      Assert.Contains(">2</button>", screen.Page);
      // Click reads the onclick of the page button captioned "2" from the VIEW page and posts its
      // event and fields. The asserts check that the record stays on K10 while the grid moves to
      // page two.
      screen.Post("RETRIEVE;FIRST", "VIEW").Click("2");
      Assert.Equal(new[] { "K25" }, screen.Grid);
      Assert.Equal("K10", screen.Code);
      Assert.Contains(">Edit</button>", screen.Page);
      Assert.Contains(">Security right: 0</span>", screen.Page);
      Assert.Empty(screen.Errors);
    }

    [Fact]
    public void BrowseGoesFirstNextLastPrev()
    {
      Screen screen = new Screen(CLASSES).Open();
      // Each Post carries the last page's code, so NEXT and PREV move from the class shown just
      // before.
      Assert.Equal("A1", screen.Post("RETRIEVE;FIRST", "VIEW").Code);
      Assert.Equal("Alpha", screen["Txt_CLASSTM_CLASS_NAME01"]);
      Assert.Equal("B2", screen.Post("RETRIEVE;NEXT", "VIEW").Code);
      Assert.Equal("C3", screen.Post("RETRIEVE;LAST", "VIEW").Code);
      Assert.Equal("B2", screen.Post("RETRIEVE;PREV", "VIEW").Code);
      Assert.Equal("VIEW", screen["ZZVIEW_STATUS_CODE"]);
    }

    [Fact]
    public void OpenOneClassByLinkByTypedCodeAndCancel()
    {
      // Opens like a link that names a class, with the event and status already in the query
      // string.
      Screen screen = new Screen(CLASSES).Open("ZZLiveBlock=DEMO&lnk_CLASSTM_CLASS_CODE=B2&ZZEventArgs=RETRIEVE&ZZEventStatus=VIEW");
      Assert.Equal("B2", screen.Code);
      Assert.Equal("C3", screen.Post("RETRIEVE", "VIEW", "Txt_CLASSTM_CLASS_CODE", "C3").Code);
      // Going to ADDNEW and cancelling returns to the first class, A1, not the C3 shown before.
      screen.Post("DEFAULT", "ADDNEW").Post("RETRIEVE;CANCEL", "VIEW");
      Assert.Equal("A1", screen.Code);
      Assert.Equal("VIEW", screen["ZZVIEW_STATUS_CODE"]);
    }

    [Fact]
    public void LookupOnAChosenColumnFindsTheClassAndFiltersTheGrid()
    {
      // The ZZSETTING row turns off any-column lookup, so Txt_Quick_Field names the column
      // searched; "eta" matches only Beta.
      Screen screen = new Screen(CLASSES, "INSERT INTO ZZSETTING VALUES ('ZZLOOKUP_ANY_COLUMN', 'NO')").Open();
      screen.Post("RETRIEVE;LOOKUP", "VIEW", "Txt_Quick_Search", "eta", "Txt_Quick_Field", "CLASSTM.CLASS_NAME01");
      Assert.Equal("B2", screen.Code);
      Assert.Equal(new[] { ">B2" }, screen.Grid);
    }

    [Fact]
    public void PickupOpensTheGridRow()
    {
      Screen screen = new Screen(CLASSES).Open();
      // RowKey takes the key from the C3 row button's onclick, so this post sends the same
      // ZZEventOpts a click would.
      screen.Post("RETRIEVE;PICKUP", "VIEW", "ZZEventOpts", screen.RowKey("C3"));
      Assert.Equal("C3", screen.Code);
      Assert.Equal(new[] { "A1", "B2", ">C3" }, screen.Grid);
    }

    [Fact]
    public void ActiveTabRestoresLookupAndClass()
    {
      Screen screen = new Screen(CLASSES).Open();
      // A lookup for Gamma, then FIRST with the search emptied, which shows the whole grid.
      screen.Post("RETRIEVE;LOOKUP", "VIEW", "Txt_Quick_Search", "Gamma").Post("RETRIEVE;FIRST", "VIEW", "Txt_Quick_Search", "");
      Assert.Equal(new[] { ">A1", "B2", "C3" }, screen.Grid);
      // ACTIVETAB is checked to bring back the earlier lookup text and filtered grid while the
      // form keeps A1.
      screen.Post("RETRIEVE;ACTIVETAB", "VIEW", "Txt_Quick_Search", "");
      Assert.Equal("A1", screen.Code);
      Assert.Equal("Gamma", screen["Txt_Quick_Search"]);
      Assert.Equal(new[] { "C3" }, screen.Grid);
    }

    [Fact]
    public void DefaultFillsConfiguredValuesAndTurnsToAddNew()
    {
      // The ZZDEFAULT row, keyed by screen and column, supplies the name that DEFAULT fills in.
      Screen screen = new Screen("INSERT INTO ZZDEFAULT VALUES ('UID02103A', 'CLASS_NAME01', 'New class')").Open();
      screen.Post("DEFAULT", "ADDNEW");
      Assert.Equal("New class", screen["Txt_CLASSTM_CLASS_NAME01"]);
      Assert.Equal("ADDNEW", screen["ZZVIEW_STATUS_CODE"]);
      Assert.Contains("name=\"Txt_CLASSTM_CLASS_CODE\" value=\"\" maxlength=\"8\">", screen.Page);
      Assert.Contains(">Save</button>", screen.Page);
    }

    [Fact]
    public void AddNewStoresTheClassWithItsStamps()
    {
      Screen screen = new Screen().Open().Post("DEFAULT", "ADDNEW");
      screen.Post("ADDNEW", "VIEW", "Txt_CLASSTM_CLASS_CODE", "N1", "Txt_CLASSTM_CLASS_NAME01", "Nine");
      Assert.Empty(screen.Errors);
      // Column joins name and stamps with '|' into one string per row; the WHERE clause also
      // requires the add date to be set.
      Assert.Equal(new[] { "Nine|ADMIN|ADMIN|99" }, Screen.Column("SELECT CLASS_NAME01 || '|' || ZADD_USER || '|' || ZSECURITY_CODE1 || '|' || ZSECURITY_RIGHT FROM CLASSTM WHERE ZADD_DATE IS NOT NULL"));
      Assert.Equal("VIEW", screen["ZZVIEW_STATUS_CODE"]);
      Assert.Equal(new[] { ">N1" }, screen.Grid);
      Assert.Contains(">Added by: ADMIN</span>", screen.Page);
      Assert.Contains(">Security right: 99</span>", screen.Page);
    }

    [Fact]
    public void UpdateChangesTheName()
    {
      Screen screen = new Screen(CLASSES).Open("ZZLiveBlock=DEMO&lnk_CLASSTM_CLASS_CODE=B2&ZZEventArgs=RETRIEVE&ZZEventStatus=VIEW");
      // RETRIEVE with status UPDATE brings the class back for editing, with the code input
      // readonly.
      screen.Post("RETRIEVE", "UPDATE");
      Assert.Contains("name=\"Txt_CLASSTM_CLASS_CODE\" value=\"B2\" maxlength=\"8\" readonly>", screen.Page);
      screen.Post("UPDATE", "VIEW", "Txt_CLASSTM_CLASS_NAME01", "Bravo");
      Assert.Empty(screen.Errors);
      Assert.Equal(new[] { "Bravo|ADMIN" }, Screen.Column("SELECT CLASS_NAME01 || '|' || ZCHG_USER FROM CLASSTM WHERE ZCHG_DATE IS NOT NULL"));
      Assert.Equal("VIEW", screen["ZZVIEW_STATUS_CODE"]);
    }

    [Fact]
    public void DeleteRemovesTheClassAndShowsTheNext()
    {
      // Deleting the first class should leave B2 shown and current in the grid.
      Screen screen = new Screen(CLASSES).Open("ZZLiveBlock=DEMO&lnk_CLASSTM_CLASS_CODE=A1&ZZEventArgs=RETRIEVE&ZZEventStatus=VIEW");
      screen.Post("DELETE", "VIEW");
      Assert.Equal(new[] { "B2", "C3" }, Screen.Column("SELECT CLASS_CODE FROM CLASSTM ORDER BY 1"));
      Assert.Equal("B2", screen.Code);
      Assert.Equal(new[] { ">B2", "C3" }, screen.Grid);
    }

    [Fact]
    public void OtherEventGoesToTheUserDefinedAction()
    {
      Screen screen = new Screen(CLASSES).Open();
      // A plain open leaves the status empty. PRINT;LABEL is none of the events the other tests
      // use, and it is checked to end in VIEW with the posted code and no errors.
      Assert.Equal("", screen["ZZVIEW_STATUS_CODE"]);
      screen.Post("PRINT;LABEL", "VIEW", "Txt_CLASSTM_CLASS_CODE", "B2");
      Assert.Equal("VIEW", screen["ZZVIEW_STATUS_CODE"]);
      Assert.Equal("B2", screen.Code);
      Assert.Empty(screen.Errors);
    }

    [Fact]
    public void LogonWithoutAccessGetsNotAccessRight()
    {
      Screen screen = new Screen(CLASSES, "INSERT INTO ZZLIVEBLOCK VALUES ('GUEST', 'GUEST', 'EN')");
      // GUEST has a ZZLIVEBLOCK row but, unlike in RuleTests, no ZZDOCSRIGHT row.
      screen.Open("ZZLiveBlock=GUEST&ZZEventArgs=RETRIEVE;FIRST&ZZEventStatus=VIEW");
      Assert.Equal(new[] { "UID02103A NotAccessRight" }, screen.Errors);
      Assert.Equal("", screen.Code);
    }

    [Fact]
    public void SearchGivesTheFilteredRowsWithTheirKeys()
    {
      // The constructor is called only to reset the shared database and seed 19 rows, 3 from
      // CLASSES and 16 from K_CLASSES.
      new Screen(CLASSES, K_CLASSES);
      UID02103AM model = new UID02103AM();
      // The model opens its own StreamContext on the same database file the constructor just
      // built.
      model.Trans = new StreamContext(Screen.DB);
      model.ZZLOGON_ID = "ADMIN";
      model.Initialize();
      XEventArgs args = new XEventArgs();
      // T1 names the column and V1 the text; "et" matches Beta and none of the "Class n" names.
      args.Data["T1"] = "CLASSTM.CLASS_NAME01";
      args.Data["V1"] = "et";
      UID02103AE found = model.Search(args, new UID02103AE());
      Assert.Equal(new[] { "B2" }, found.Wxf.ROWS.Select(r => r["CLASS_CODE"]));
      Assert.Equal("Q0xBU1NfQ09ERT1CMg==", found.Wxf.ROWS[0]["PK_DATA"]);
      XEventArgs top = new XEventArgs();
      // Top caps the rows returned: 11 of the 19.
      top.Top = 11;
      Assert.Equal(11, model.Search(top, new UID02103AE()).Wxf.ROWS.Count);
    }
  }
}
