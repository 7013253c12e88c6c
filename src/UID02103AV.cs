/*
 * Builds and renders one web screen over records with a class code and a first name field, holding
 * every control and piece of state in instance fields. OnInit reads request and session values,
 * creates the shared Trans, and builds the window parts: panels, a search lookup with column
 * options, an entry form (two fixed text boxes, generated custom-field controls, audit captions
 * gated by a permission check) and a paged grid. setValue copies form text into the entity, and
 * getValue copies the entity back into the controls. Render builds the toolbar, pushes view status
 * and stage into the status store, window and grid, applies the search filter and writes the HTML.
 * OnInit must run first, since Trans and the form exist only after it.
 */
namespace Ixlelin.UserPanel
{
  using Dot.StreamObject;
  using Ixlelin.Framework;
  using Ixlelin.Framework.Business;
  using Ixlelin.Framework.ExceptionControl;
  using Ixlelin.Framework.UI;
  using Ixlelin.Framework.Util;
  using System;
  using System.Collections.Generic;
  using System.Web;
  using System.Web.UI;
  
  /// <summary>
  /// One screen instance; properties expose the entity, the lookup and option texts, the panels and
  /// the session-derived values, so a host can adjust them between OnInit and Render.
  /// </summary>
  public class UID02103AV
  {
    /// <summary>
    /// Used as the source tag for the ZZTrace calls in this class.
    /// </summary>
    private const string ZFILE_NAME = "UID02103AV";
    /// <summary>
    /// Passed to the grid panel as ZZMUKI_EDITION in OnInit.
    /// </summary>
    private const string IXLELIN_EDITION = @"MIN";
    private XForm oXForm;
    /// <summary>
    /// Created in OnInit from DbName and handed to every helper built there and in Render; it stays
    /// null until OnInit runs.
    /// </summary>
    private StreamContext Trans;
    /// <summary>
    /// This initial instance is replaced in OnInit by the panels that dbTab.Create builds, and the
    /// ZZPanels setter can replace it again.
    /// </summary>
    private WebPanels objWebPanels = new WebPanels();
    private XEventArgs objXEventArgs = new XEventArgs();
    private ZZDocsPermission _DocsPermission = new ZZDocsPermission();
    /// <summary>
    /// Keyed string store set up from the HTTP context in OnInit; event and view values are read
    /// from it there, written back in Render and then given to the window as WindowsStatus.
    /// </summary>
    private XStatus _STATUS_DATA = new XStatus();
    /// <summary>
    /// The lookup text and the option text together decide which search clause Render adds to the
    /// grid.
    /// </summary>
    private WebLookup _WebLookup = new WebLookup();
    private WebOption _WebOption = new WebOption();
    private Ixlelin.Framework.UI.Window oWindow = new Ixlelin.Framework.UI.Window();
    private WebBTNS objWebBTNS = new WebBTNS();
    private WebCellsPanel _WebCellsPanel = new WebCellsPanel();
    /// <summary>
    /// These captions are registered with the form only when the SECURITY_CODE access check in
    /// OnInit passes, yet getValue fills their Text either way.
    /// </summary>
    private WebCaption objCLASSTM_USECURITY_CODE1 = new WebCaption();
    private WebCaption objCLASSTM_USECURITY_CODE2 = new WebCaption();
    private WebCaption objCLASSTM_USECURITY_CODE3 = new WebCaption();
    private WebCaption objCLASSTM_USECURITY_CODE4 = new WebCaption();
    private WebCaption objCLASSTM_USECURITY_CODE5 = new WebCaption();
    private WebCaption objCLASSTM_USECURITY_CODE6 = new WebCaption();
    private WebCaption objCLASSTM_UZADD_DATE = new WebCaption();
    private WebCaption objCLASSTM_UZADD_USER = new WebCaption();
    private WebCaption objCLASSTM_UZCHG_DATE = new WebCaption();
    private WebCaption objCLASSTM_UZCHG_USER = new WebCaption();
    private WebCaption objCLASSTM_USECURITY_RIGHT = new WebCaption();
    private WebCaption objCLASSTM_USTAGE_CODE = new WebCaption();
    /// <summary>
    /// Added to the form as HIDDEN whether or not the access check passes.
    /// </summary>
    private WebHideBox objDATA_VFS_UXDIR_CODE = new WebHideBox();
    private WebCaption objCLASSTM_XUID_CODE = new WebCaption();
    /// <summary>
    /// Receives each generated custom-field control at the same time as it is added to the form.
    /// </summary>
    private List<AComponent> _ZZCDFElect = new List<AComponent>();
    /// <summary>
    /// Render assigns this same list instance to the window.
    /// </summary>
    public List<LogisticException> Exceptions = new List<LogisticException>();
    private string _ATVT_CODE = "";
    /// <summary>
    /// OnInit reassigns the same literal, so the screen code is fixed for this class.
    /// </summary>
    private string UID_CODE = "UID02103A";
    private string _DbName = "";
    /// <summary>
    /// Independent of the entity's own DATA_STATUS_CODE, which is the value Render passes to the
    /// button builders.
    /// </summary>
    private string _DATA_STATUS_CODE = "NONE";
    private string _LOGON_LANG = "";
    private string _ZZLiveBlock = "";
    private string _ZZEventOpts = "";
    private string _ZZVIEW_STATUS_CODE = "";
    private string _ZZVIEW_STAGEU_CODE = "";
    private string _ZZEventStatus = "";
    private string _ZZEventStage = "";
    private string _ZZEventArgs = "";
    private string _ZZLOGON_ID = "";
    private XConvert _Convert = new XConvert();
    private ZZCaptions _Captions = new ZZCaptions();
    private UID02103AE _UID02103AEntity = new UID02103AE();
    private WebTextBox objCLASSTM_CLASS_CODE = new WebTextBox();
    private WebTextBox objCLASSTM_CLASS_NAME01 = new WebTextBox();
    
    public UID02103AV()
    {
    }
    
    /// <summary>
    /// First request, detected by an empty IsPostBack entry, lets a non-empty request value
    /// lnk_CLASSTM_CLASS_CODE override the typed code; on a postback the typed text stands.
    /// Example: first load with that value "A01" and an empty box gives CLASS_CODE "A01". This
    /// reads _STATUS_DATA, so it belongs after OnInit.
    /// </summary>
    public void setValue()
    {
      this._UID02103AEntity.CLASS_CODE = _Convert.ToString(this.objCLASSTM_CLASS_CODE.Text);
      if ((_STATUS_DATA["IsPostBack"] == ""))
      {
        if ((ZZGeneral.XRequest("lnk_CLASSTM_CLASS_CODE") != ""))
        {
          this._UID02103AEntity.CLASS_CODE = ZZGeneral.XRequest("lnk_CLASSTM_CLASS_CODE");
        }
      }
      this._UID02103AEntity.CLASS_NAME01 = _Convert.ToString(this.objCLASSTM_CLASS_NAME01.Text);
    }
    
    /// <summary>
    /// Besides filling the controls, this records the class code in the XCLASS_CODE slot of the
    /// current panels; before OnInit that slot lands in the instance OnInit later replaces.
    /// </summary>
    public void getValue()
    {
      objWebPanels["UID02103A", "XCLASS_CODE"] = _Convert.ToString(this._UID02103AEntity.CLASS_CODE);
      this.objCLASSTM_CLASS_CODE.Text = _Convert.ToString(this._UID02103AEntity.CLASS_CODE);
      this.objCLASSTM_CLASS_NAME01.Text = _Convert.ToString(this._UID02103AEntity.CLASS_NAME01);
      this.objCLASSTM_USECURITY_CODE1.Text = this._UID02103AEntity.USECURITY_CODE1;
      this.objCLASSTM_USECURITY_CODE2.Text = this._UID02103AEntity.USECURITY_CODE2;
      this.objCLASSTM_USECURITY_CODE3.Text = this._UID02103AEntity.USECURITY_CODE3;
      this.objCLASSTM_USECURITY_CODE4.Text = this._UID02103AEntity.USECURITY_CODE4;
      this.objCLASSTM_USECURITY_CODE5.Text = this._UID02103AEntity.USECURITY_CODE5;
      this.objCLASSTM_USECURITY_CODE6.Text = this._UID02103AEntity.USECURITY_CODE6;
      // The only entity member converted with ToString here; the others are assigned directly.
      this.objCLASSTM_USECURITY_RIGHT.Text = this._UID02103AEntity.USECURITY_RIGHT.ToString();
      this.objCLASSTM_UZADD_DATE.Text = this._UID02103AEntity.UZADD_DATE;
      this.objCLASSTM_UZADD_USER.Text = this._UID02103AEntity.UZADD_USER;
      this.objCLASSTM_UZCHG_DATE.Text = this._UID02103AEntity.UZCHG_DATE;
      this.objCLASSTM_UZCHG_USER.Text = this._UID02103AEntity.UZCHG_USER;
    }

    public void OnInit(HttpContext objHttpContext)
    {
      this.UID_CODE = "UID02103A";
      this.DbName = ZZGeneral.DbName();
      // The status store has to be initialised before any of the reads below.
      this._STATUS_DATA.OnInit(objHttpContext);
      
      this._STATUS_DATA["ZZXUID_CODE"] = UID_CODE;
      this._STATUS_DATA["ZZUSQL_CODE"] = "QID02103A";
      this.ZZEventOpts = this._STATUS_DATA["ZZEventOpts"];
      
      // BEGIN -- เริ่มต้น Get Name จาก LiveBlock มา ManTain Block ด้วย
      this.ZZLiveBlock = this._STATUS_DATA["ZZLiveBlock"];
      this.LOGON_LANG = this._STATUS_DATA["LOGON_LANG"];
      this.ZZEventStatus = this._STATUS_DATA["ZZEventStatus"];
      this.ZZEventStage = this._STATUS_DATA["ZZEventStage"];
      this.ZZEventArgs = this._STATUS_DATA["ZZEventArgs"];
      this.ZZVIEW_STATUS_CODE = this._STATUS_DATA["ZZVIEW_STATUS_CODE"];
      this.ZZVIEW_STAGEU_CODE = this._STATUS_DATA["ZZVIEW_STAGEU_CODE"];
      // Every helper configured below receives this one Trans instance, so DbName must already be
      // set.
      this.Trans = new StreamContext(this.DbName);
      ZZTrace.Debug(ZFILE_NAME, "...123456...---" + this.ZZLiveBlock);
      XLiveManagement objLiveManagement = XLiveManagement.getInstance();
      objLiveManagement.DbName = this.DbName;
      // The logon id read here is the one the SECURITY_CODE access check uses further down.
      this.ZZLOGON_ID = objLiveManagement[this.ZZLiveBlock].getValue("LOGON_ID");
      // A language already present in the status store wins; the live block is consulted only when
      // it is empty.
      if ((this.LOGON_LANG == ""))
      {
        this.LOGON_LANG = objLiveManagement[this.ZZLiveBlock].getValue("LOGON_LANG");
      }
      // The converter gets the live block and Trans here, before setValue and getValue use it.
      this._Convert.ZZLiveBlock = this.ZZLiveBlock;
      this._Convert.Trans = Trans;
      this._Captions = new ZZCaptions();
      this._Captions.DbName = this.DbName;
      this._DocsPermission.Trans = this.Trans;
      dbTab objdbTab = new dbTab();
      objdbTab.UID_CODE = this.UID_CODE;
      objdbTab.Trans = this.Trans;
      // The panels built for this screen code replace objWebPanels and are attached to the window.
      objdbTab.Create();
      this.objWebPanels = objdbTab.Panels;
      this.oWindow.AddPanels(this.objWebPanels);
      this.oWindow.Trans = this.Trans;
      this.oWindow.ZZLiveBlock = this.ZZLiveBlock;
      this.oWindow.LOGON_LANG = this.LOGON_LANG;
      ZZSetting objZZSetting = new ZZSetting();
      objZZSetting.Trans = this.Trans;
      // Captions are loaded before the many Caption lookups below.
      this._Captions.LoadCaption();


      // BEGIN -- สร้าง Option
      this._WebOption.Name = "Txt_Quick_Field";
      this._WebOption.STATUS_CODE = "VIEW";
      this._WebOption.VIEW_STATUS_CODE = "VIEW";
      bool booSettingAny = objZZSetting.getBoolean("ZZLOOKUP_ANY_COLUMN", "YES");
      if (booSettingAny)
      {
        this._WebOption.Add("ZZLOOKUP_ANY_COLUMN", _Captions.Caption(UID_CODE, "lbl_ZZLOOKUP_ANY_COLUMN"));

        // BEGIN -- แก้ไข Code สำหรับ Check กรณีเลือก Option "ZZLOOKUP_ANY_COLUMN" ให้ซ่อน Option ที่เหลือ
        this._WebOption.STATUS_CODE = "HIDDEN";
        this._WebOption.VIEW_STATUS_CODE = "HIDDEN";
        // END -- แก้ไข Code สำหรับ Check กรณีเลือก Option "ZZLOOKUP_ANY_COLUMN" ให้ซ่อน Option ที่เหลือ
      }

      // Both column entries are always added; their TABLE.COLUMN keys are the same names Render
      // joins into the any-column list.
      this._WebOption.Add("CLASSTM.CLASS_CODE", _Captions.Caption(UID_CODE, "lbl_CLASS_CODE"));
      this._WebOption.Add("CLASSTM.CLASS_NAME01", _Captions.Caption(UID_CODE, "lbl_CLASS_NAME01"));
      // The lookup carries the option built above and is registered with the window.
      this._WebLookup.UGET_CODE = "QDD02103A";
      this._WebLookup.Trans = Trans;
      this._WebLookup.DbName = DbName;
      this._WebLookup.XWebOption = this._WebOption;
      this.oWindow.AddLookUp(this._WebLookup);
      XOption objXOption = new XOption();
      objXOption.UID_CODE = this.UID_CODE;
      objXOption.Trans = Trans;
      // Processed only after every form object is added, so its dependencies are attached to the
      // finished form.
      XDepend objXDepend = new XDepend();
      objXDepend.UID_CODE = this.UID_CODE;
      objXDepend.Trans = Trans;
      ZZCDF cdf = new ZZCDF();
      cdf.UID_CODE = UID_CODE;
      cdf.Trans = Trans;
      this.oXForm = new XForm();
      this.oXForm.UID_CODE = this.UID_CODE;
      this.oXForm.DbName = this.DbName;
      // Class code: eight characters, required, editable only in ADDNEW status; Index 102000
      // places it ahead of the name at 103000.
      this.objCLASSTM_CLASS_CODE.Name = "Txt_CLASSTM_CLASS_CODE";
      this.objCLASSTM_CLASS_CODE.OnBlurEvents = "";
      this.objCLASSTM_CLASS_CODE.Length = 8;
      this.objCLASSTM_CLASS_CODE.Height = 0;
      this.objCLASSTM_CLASS_CODE.Decimal_Point = 0;
      this.objCLASSTM_CLASS_CODE.STATUS_CODE = "ADDNEW";
      this.objCLASSTM_CLASS_CODE.Compulsory = true;
      this.objCLASSTM_CLASS_CODE.Caption = _Captions.Caption(UID_CODE, "lbl_CLASS_CODE");
      this.objCLASSTM_CLASS_CODE.COLSPAN = 1;
      this.objCLASSTM_CLASS_CODE.ROWSPAN = 1;
      this.objCLASSTM_CLASS_CODE.Index = 102000;
      this.objCLASSTM_CLASS_CODE.NEW_LINE = true;
      this.objCLASSTM_CLASS_CODE.NEW_CELL = true;
      this.objCLASSTM_CLASS_CODE.LINE_REVEAL = false;
      this.oXForm.AddObject(this.objCLASSTM_CLASS_CODE);
      this.objCLASSTM_CLASS_NAME01.Name = "Txt_CLASSTM_CLASS_NAME01";
      this.objCLASSTM_CLASS_NAME01.OnBlurEvents = "";
      this.objCLASSTM_CLASS_NAME01.Length = 40;
      this.objCLASSTM_CLASS_NAME01.Height = 0;
      this.objCLASSTM_CLASS_NAME01.Decimal_Point = 0;
      // Unlike the code, the name stays editable in both ADDNEW and UPDATE.
      this.objCLASSTM_CLASS_NAME01.STATUS_CODE = "ADDNEW,UPDATE";
      this.objCLASSTM_CLASS_NAME01.Compulsory = true;
      this.objCLASSTM_CLASS_NAME01.Caption = _Captions.Caption(UID_CODE, "lbl_CLASS_NAME01");
      this.objCLASSTM_CLASS_NAME01.COLSPAN = 1;
      this.objCLASSTM_CLASS_NAME01.ROWSPAN = 1;
      this.objCLASSTM_CLASS_NAME01.Index = 103000;
      this.objCLASSTM_CLASS_NAME01.NEW_LINE = true;
      this.objCLASSTM_CLASS_NAME01.NEW_CELL = true;
      this.objCLASSTM_CLASS_NAME01.LINE_REVEAL = false;
      this.oXForm.AddObject(this.objCLASSTM_CLASS_NAME01);
      
      // BEGIN -- Process ZZCDF
      cdf.Process();
      // Each custom-field row becomes a control chosen by CDF_TP_CODE: D a date box, L a check
      // box, N a float box, any other value a text box. Example: CDF_CODE "X1", type "N", ORDINAL
      // 150 gives a WebFloatBox named Txt_CDF_X1 with Index 150.
      foreach (VContexts objZZCDF in cdf.ZZCDFS)
      {
        AComponent objCDFControl = null;
        if (objZZCDF.getValue("CDF_TP_CODE") == "D")
        {
          objCDFControl = new WebDateBox();
        }
        else if (objZZCDF.getValue("CDF_TP_CODE") == "L")
        {
          objCDFControl = new WebCheckBox();
        }
        else if (objZZCDF.getValue("CDF_TP_CODE") == "N")
        {
          objCDFControl = new WebFloatBox();
        }
        else
        {
          objCDFControl = new WebTextBox();
        }
        objCDFControl.Name = "Txt_CDF_" + objZZCDF.getValue("CDF_CODE");
        objCDFControl.Length = objZZCDF.getInteger("CDF_LENGTH");
        objCDFControl.Height = 1;
        objCDFControl.Decimal_Point = objZZCDF.getInteger("DECIMAL_POINT");
        objCDFControl.STATUS_CODE = objZZCDF.getValue("STATUS_CODE");
        // Required exactly when the row's column is not nullable.
        objCDFControl.Compulsory = (!objZZCDF.getBoolean("COLUMN_NULLABLE"));
        // A non-empty LABEL_ID is resolved through the screen's captions; otherwise the raw
        // CDF_NAME01 is shown.
        if ((objZZCDF.getValue("LABEL_ID") != ""))
        {
          objCDFControl.Caption = this._Captions.Caption(UID_CODE, objZZCDF.getValue("LABEL_ID"));
        }
        else
        {
          objCDFControl.Caption = objZZCDF.getValue("CDF_NAME01");
        }
        objCDFControl.COLSPAN = 1;
        objCDFControl.ROWSPAN = 1;
        objCDFControl.Index = objZZCDF.getInteger("ORDINAL");
        objCDFControl.NEW_LINE = true;
        objCDFControl.NEW_CELL = true;
        objCDFControl.LINE_REVEAL = false;
        this._ZZCDFElect.Add(objCDFControl);
        this.oXForm.AddObject(objCDFControl);
      }
      
      // BEGIN -- Check Security On First Load
      if (_DocsPermission.AccessRight(UID_CODE, this.ZZLOGON_ID, "SECURITY_CODE"))
      {
        // NEW_LINE is set only on the first caption of each pair (1 and 2, 3 and 4, 5 and 6, the
        // add date and user, the change date and user), while the stage caption is set to false
        // after the security right.
        this.objCLASSTM_USECURITY_CODE1.NEW_LINE = true;
        this.objCLASSTM_USECURITY_CODE1.Name = "Txt_CLASSTM_USECURITY_CODE1";
        this.objCLASSTM_USECURITY_CODE1.Caption = this._Captions.Caption(this.UID_CODE, "lbl_USECURITY_CODE1");
        this.oXForm.AuthObject(this.objCLASSTM_USECURITY_CODE1);
        this.objCLASSTM_USECURITY_CODE2.Name = "Txt_CLASSTM_USECURITY_CODE2";
        this.objCLASSTM_USECURITY_CODE2.Caption = this._Captions.Caption(this.UID_CODE, "lbl_USECURITY_CODE2");
        this.oXForm.AuthObject(this.objCLASSTM_USECURITY_CODE2);
        this.objCLASSTM_USECURITY_CODE3.NEW_LINE = true;
        this.objCLASSTM_USECURITY_CODE3.Name = "Txt_CLASSTM_USECURITY_CODE3";
        this.objCLASSTM_USECURITY_CODE3.Caption = this._Captions.Caption(this.UID_CODE, "lbl_USECURITY_CODE3");
        this.oXForm.AuthObject(this.objCLASSTM_USECURITY_CODE3);
        this.objCLASSTM_USECURITY_CODE4.Name = "Txt_CLASSTM_USECURITY_CODE4";
        this.objCLASSTM_USECURITY_CODE4.Caption = this._Captions.Caption(this.UID_CODE, "lbl_USECURITY_CODE4");
        this.oXForm.AuthObject(this.objCLASSTM_USECURITY_CODE4);
        this.objCLASSTM_USECURITY_CODE5.NEW_LINE = true;
        this.objCLASSTM_USECURITY_CODE5.Name = "Txt_CLASSTM_USECURITY_CODE5";
        this.objCLASSTM_USECURITY_CODE5.Caption = this._Captions.Caption(this.UID_CODE, "lbl_USECURITY_CODE5");
        this.oXForm.AuthObject(this.objCLASSTM_USECURITY_CODE5);
        this.objCLASSTM_USECURITY_CODE6.Name = "Txt_CLASSTM_USECURITY_CODE6";
        this.objCLASSTM_USECURITY_CODE6.Caption = this._Captions.Caption(this.UID_CODE, "lbl_USECURITY_CODE6");
        this.oXForm.AuthObject(this.objCLASSTM_USECURITY_CODE6);
        this.objCLASSTM_USECURITY_RIGHT.NEW_LINE = true;
        this.objCLASSTM_USECURITY_RIGHT.Name = "Txt_CLASSTM_USECURITY_RIGHT";
        this.objCLASSTM_USECURITY_RIGHT.Caption = this._Captions.Caption(this.UID_CODE, "lbl_USECURITY_RIGHT");
        this.oXForm.AuthObject(this.objCLASSTM_USECURITY_RIGHT);
        this.objCLASSTM_USTAGE_CODE.NEW_LINE = false;
        this.objCLASSTM_USTAGE_CODE.Name = "Txt_CLASSTM_USTAGE_CODE";
        this.objCLASSTM_USTAGE_CODE.Caption = this._Captions.Caption(this.UID_CODE, "lbl_USTAGE_CODE");
        this.oXForm.AuthObject(this.objCLASSTM_USTAGE_CODE);
        this.objCLASSTM_UZADD_DATE.NEW_LINE = true;
        this.objCLASSTM_UZADD_DATE.Name = "Txt_CLASSTM_UZADD_DATE";
        this.objCLASSTM_UZADD_DATE.Caption = this._Captions.Caption(this.UID_CODE, "lbl_UZADD_DATE");
        this.oXForm.AuthObject(this.objCLASSTM_UZADD_DATE);
        this.objCLASSTM_UZADD_USER.Name = "Txt_CLASSTM_UZADD_USER";
        this.objCLASSTM_UZADD_USER.Caption = this._Captions.Caption(this.UID_CODE, "lbl_UZADD_USER");
        this.oXForm.AuthObject(this.objCLASSTM_UZADD_USER);
        this.objCLASSTM_UZCHG_DATE.NEW_LINE = true;
        this.objCLASSTM_UZCHG_DATE.Name = "Txt_CLASSTM_UZCHG_DATE";
        this.objCLASSTM_UZCHG_DATE.Caption = this._Captions.Caption(this.UID_CODE, "lbl_UZCHG_DATE");
        this.oXForm.AuthObject(this.objCLASSTM_UZCHG_DATE);
        this.objCLASSTM_UZCHG_USER.Name = "Txt_CLASSTM_UZCHG_USER";
        this.objCLASSTM_UZCHG_USER.Caption = this._Captions.Caption(this.UID_CODE, "lbl_UZCHG_USER");
        this.oXForm.AuthObject(this.objCLASSTM_UZCHG_USER);
      }
      // END -- Check Security On First Load

      this.objDATA_VFS_UXDIR_CODE.Name = "Txt_DATA_VFS_UXDIR_CODE";
      this.objDATA_VFS_UXDIR_CODE.Caption = this._Captions.Caption(this.UID_CODE, "lbl_UXDIR_CODE");
      this.objDATA_VFS_UXDIR_CODE.NEW_CELL = true;
      this.objDATA_VFS_UXDIR_CODE.NEW_LINE = true;
      this.objDATA_VFS_UXDIR_CODE.Index = 102002;
      this.objDATA_VFS_UXDIR_CODE.STATUS_CODE = "HIDDEN";
      this.oXForm.AddObject(this.objDATA_VFS_UXDIR_CODE);
      // Registered outside the access check, so it is added on every load with the fixed screen
      // code as its text.
      this.objCLASSTM_XUID_CODE.NEW_LINE = true;
      this.objCLASSTM_XUID_CODE.Name = "Txt_CLASSTM_XUID_CODE";
      this.objCLASSTM_XUID_CODE.Caption = this._Captions.Caption(this.UID_CODE, "lbl_XUID_CODE");
      this.objCLASSTM_XUID_CODE.Text = "UID02103A";
      this.oXForm.AuthObject(this.objCLASSTM_XUID_CODE);
      objXDepend.Process();
      this.oXForm.AddXDepend(objXDepend.Depends);
      // The form joins the window only after its objects and dependencies are complete.
      this.oWindow.AddWebForm(this.oXForm);
      //end of Normal_Block
      this._WebCellsPanel.ZZMUKI_EDITION = IXLELIN_EDITION;
      this._WebCellsPanel.Name = "Wxf";
      this._WebCellsPanel.UID_CODE = this.UID_CODE;
      this._WebCellsPanel.USQL_CODE = "QID02103A";
      this._WebCellsPanel.STATUS_CODE = "VIEW";
      this._WebCellsPanel.IsRender = true;
      this._WebCellsPanel.DbName = this.DbName;
      this._WebCellsPanel.PageSize = 15;
      // WxfLook_Up is set only after the panel's own OnInit.
      this._WebCellsPanel.OnInit(objHttpContext);
      this._WebCellsPanel.WxfLook_Up = true;
      // With the literal assigned above, this condition holds and the grid is always added.
      if (this._WebCellsPanel.USQL_CODE != "")
      {
        this.oWindow.AddWxfPanel(this._WebCellsPanel);
      }
      this.oWindow.DbName = this.DbName;
      // The window's own OnInit comes last, after all its parts are attached.
      this.oWindow.OnInit(objHttpContext);
    }
    
    /// <summary>
    /// Builds the toolbar, syncs view status and stage everywhere, filters and processes the grid,
    /// then renders the window; it relies on the Trans and form created in OnInit.
    /// </summary>
    public void Render(HtmlTextWriter objTextWriter)
    {
      // The grid's current view status is copied into the panels before anything else.
      objWebPanels.setValue("UID02103A", "view_status", this._WebCellsPanel.VIEW_STATUS);
      objWebPanels["UID02103A", "stage"] = this.ZZVIEW_STAGEU_CODE;
      
      // The toolbar buttons depend on the entity's DATA_STATUS_CODE, so set the entity before
      // calling Render.
      dbToolbar objDBToolbar = new dbToolbar();
      objDBToolbar.BTNS_CODE = "BASIC;";
      objDBToolbar.UID_CODE = this.UID_CODE;
      objDBToolbar.Trans = this.Trans;
      objDBToolbar.DATA_STATUS_CODE = this._UID02103AEntity.DATA_STATUS_CODE;
      objDBToolbar.Process();
      this.objWebBTNS = objDBToolbar.XWebBTNS;
      ZZBTNS zzFunBTNS = new ZZBTNS();
      zzFunBTNS.BTNS_CODE = "UID02103A_FUNS;Basic_VFS";
      zzFunBTNS.UID_CODE = this.UID_CODE;
      zzFunBTNS.BTN_CLASS_CODE = "FUNS";
      zzFunBTNS.Trans = this.Trans;
      zzFunBTNS.DATA_STATUS_CODE = this._UID02103AEntity.DATA_STATUS_CODE;
      zzFunBTNS.Process();
      if ((zzFunBTNS.BTNS != null))
      {
      }
      ZZBTNS zzPrintBTNS = new ZZBTNS();
      // Produces "ADVANCE;UID02103A".
      zzPrintBTNS.BTNS_CODE = String.Format("{0}{1}", "ADVANCE;", "UID02103A");
      zzPrintBTNS.UID_CODE = this.UID_CODE;
      zzPrintBTNS.BTN_CLASS_CODE = "PRINT";
      zzPrintBTNS.VIEW_STAGEU_CODE = this.ZZVIEW_STAGEU_CODE;
      zzPrintBTNS.Trans = this.Trans;
      zzPrintBTNS.DATA_STATUS_CODE = this._UID02103AEntity.DATA_STATUS_CODE;
      zzPrintBTNS.Process();
      if ((zzPrintBTNS.BTNS != null))
      {
      }
      this.oWindow.AddToolBar(this.objWebBTNS);
      // The stage caption shows the current view stage.
      this.objCLASSTM_USTAGE_CODE.Text = this.ZZVIEW_STAGEU_CODE;
      // Written back under the same keys OnInit reads them from.
      this._STATUS_DATA["ZZVIEW_STATUS_CODE"] = this.ZZVIEW_STATUS_CODE;
      this._STATUS_DATA["ZZVIEW_STAGEU_CODE"] = this.ZZVIEW_STAGEU_CODE;
      this.oWindow.VIEW_STATUS_CODE = this.ZZVIEW_STATUS_CODE;
      this.oWindow.VIEW_STAGEU_CODE = this.ZZVIEW_STAGEU_CODE;
      this._WebCellsPanel.Trans = this.Trans;
      this._WebCellsPanel.VIEW_STATUS_CODE = this.ZZVIEW_STATUS_CODE;
      this._WebCellsPanel.VIEW_STAGEU_CODE = this.ZZVIEW_STAGEU_CODE;
      this._WebCellsPanel.ZZEventArgs = this.ZZEventArgs;
      // The grid is pointed at the entity's PK_DATA.
      this._WebCellsPanel.Pointer_Value = this._UID02103AEntity.PK_DATA;
      
      // BEGIN -- ถ้ามีการ ระบุค่าลง Option Webcontrols ให้ทำการ แบ่ง String "ในกรณีที่มี Option มาหลายตัว" ด้วย ";"
      if (this._WebCellsPanel.USQL_CODE != "")
      {
        // A clause is added only when both option and lookup text are non-empty. Option text
        // containing ";" passes as is under ZZLOOKUP_ANY_COLUMN; exactly "ZZLOOKUP_ANY_COLUMN" is
        // swapped for the built column list; anything else is one column with an empty key.
        // Example: option "CLASSTM.CLASS_NAME01", lookup "ab" gives AddXWhereClause("",
        // "CLASSTM.CLASS_NAME01", "ab").
        if (((this._WebOption.Text != "") && (this._WebLookup.Text != "")))
        {
          // The list is built with a leading ";", so it matches the multi-column form the first
          // branch passes through, here ";CLASSTM.CLASS_CODE;CLASSTM.CLASS_NAME01".
          string xstrZZLOOKUP_ANY_COLUMN = "";
          xstrZZLOOKUP_ANY_COLUMN += ";CLASSTM.CLASS_CODE";
          xstrZZLOOKUP_ANY_COLUMN += ";CLASSTM.CLASS_NAME01";
          ZZTrace.Error(ZFILE_NAME, "lookup_xxxxxx" + this._WebOption.Text); 
          if ((this._WebOption.Text.IndexOf(";") >= 0))
          {
            this._WebCellsPanel.AddXWhereClause("ZZLOOKUP_ANY_COLUMN", this._WebOption.Text, this._WebLookup.Text);
          }
          else if ((this._WebOption.Text == "ZZLOOKUP_ANY_COLUMN"))
          {


            // BEGIN -- หากต้องการดึงข้อมูลทุกฟิลล์ทันที มาใส่แทนค่าตรงนี้ได้เลย
            this._WebCellsPanel.AddXWhereClause("ZZLOOKUP_ANY_COLUMN", xstrZZLOOKUP_ANY_COLUMN, this._WebLookup.Text);
            // END -- หากต้องการดึงข้อมูลทุกฟิลล์ทันที มาใส่แทนค่าตรงนี้ได้เลย
          }
          else
          {
            this._WebCellsPanel.AddXWhereClause("", this._WebOption.Text, this._WebLookup.Text);
          }
        }
      }
      // END -- ถ้ามีการ ระบุค่าลง Option Webcontrols ให้ทำการ แบ่ง String "ในกรณีที่มี Option มาหลายตัว" ด้วย ";"
      this._WebCellsPanel.Process();
      // The window receives the status store, the exception list and an empty template just before
      // rendering.
      this.oWindow.WindowsStatus = this._STATUS_DATA;
      this.oWindow.UID_CODE = "UID02103A";
      this.oWindow.Template = "";
      this.oWindow.Trans = this.Trans;
      this.oWindow.Exceptions = this.Exceptions;
      this.oWindow.Render(objTextWriter);
    }
    
    /// <summary>
    /// Replacing the entity changes what setValue, getValue and Render read and write from then on.
    /// </summary>
    public UID02103AE Entity
    {
      get
      {
        return this._UID02103AEntity;
      }
      set
      {
        this._UID02103AEntity = value;
      }
    }
    
    /// <summary>
    /// Same text Render checks when choosing the search clause.
    /// </summary>
    public string ZZLookup
    {
      get
      {
        return this._WebLookup.Text;
      }
      set
      {
        this._WebLookup.Text = value;
      }
    }
    
    /// <summary>
    /// Option text; a value containing ";" is treated as several columns in Render.
    /// </summary>
    public string ZZWebOption
    {
      get
      {
        return this._WebOption.Text;
      }
      set
      {
        this._WebOption.Text = value;
      }
    }
    
    /// <summary>
    /// The window received the instance present during OnInit; setting this afterwards changes only
    /// what getValue and Render write into here.
    /// </summary>
    public WebPanels ZZPanels
    {
      get
      {
        return this.objWebPanels;
      }
      set
      {
        this.objWebPanels = value;
      }
    }
    
    /// <summary>
    /// Set in OnInit from ZZGeneral, then used for Trans, captions, lookup, form and grid.
    /// </summary>
    public string DbName
    {
      get
      {
        return this._DbName;
      }
      set
      {
        this._DbName = value;
      }
    }
    
    public string ZZLiveBlock
    {
      get
      {
        return this._ZZLiveBlock;
      }
      set
      {
        this._ZZLiveBlock = value;
      }
    }
    
    /// <summary>
    /// Filled from the live block in OnInit and used for the SECURITY_CODE access check.
    /// </summary>
    public string ZZLOGON_ID
    {
      get
      {
        return this._ZZLOGON_ID;
      }
      set
      {
        this._ZZLOGON_ID = value;
      }
    }
    
    public string ZZEventOpts
    {
      get
      {
        return this._ZZEventOpts;
      }
      set
      {
        this._ZZEventOpts = value;
      }
    }
    
    /// <summary>
    /// Read from the status store in OnInit and passed to the window and grid in Render.
    /// </summary>
    public string ZZVIEW_STATUS_CODE
    {
      get
      {
        return this._ZZVIEW_STATUS_CODE;
      }
      set
      {
        this._ZZVIEW_STATUS_CODE = value;
      }
    }
    
    /// <summary>
    /// Also becomes the stage caption text and the print buttons' stage in Render.
    /// </summary>
    public string ZZVIEW_STAGEU_CODE
    {
      get
      {
        return this._ZZVIEW_STAGEU_CODE;
      }
      set
      {
        this._ZZVIEW_STAGEU_CODE = value;
      }
    }
    
    public string ZZEventStatus
    {
      get
      {
        return this._ZZEventStatus;
      }
      set
      {
        this._ZZEventStatus = value;
      }
    }
    
    public string ZZEventStage
    {
      get
      {
        return this._ZZEventStage;
      }
      set
      {
        this._ZZEventStage = value;
      }
    }
    
    public string ZZEventArgs
    {
      get
      {
        return this._ZZEventArgs;
      }
      set
      {
        this._ZZEventArgs = value;
      }
    }
    
    public string LOGON_LANG
    {
      get
      {
        return this._LOGON_LANG;
      }
      set
      {
        this._LOGON_LANG = value;
      }
    }
    
    public string ATVT_CODE
    {
      get
      {
        return this._ATVT_CODE;
      }
      set
      {
        this._ATVT_CODE = value;
      }
    }
    
    /// <summary>
    /// Separate from the entity's own DATA_STATUS_CODE, which is what drives the buttons.
    /// </summary>
    public string DATA_STATUS_CODE
    {
      get
      {
        return this._DATA_STATUS_CODE;
      }
      set
      {
        this._DATA_STATUS_CODE = value;
      }
    }
  }
}
