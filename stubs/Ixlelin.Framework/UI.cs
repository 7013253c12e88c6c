// Stand-in for the maker's page side (namespace Ixlelin.Framework.UI), which cannot be had: the request
// handler base, the status and panel values that go out with a page and come back with its post, the
// controls, and a window that writes one plain HTML form.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using Dot.StreamObject;
using Ixlelin.Framework.Business;
using Ixlelin.Framework.Util;

namespace Ixlelin.Framework.UI
{
  /// <summary>
  /// A screen's request: OnInit, then Process, which hands ZZEventArgs "ACTION;DEFINED" to its
  /// handler, then Render.
  /// </summary>
  public class BaseAction : IHttpHandler
  {
    public StreamContext Trans;
    public string DbName = "";
    public string ZZEventArgs = "";
    public string ZZVIEW_STATUS_CODE = "";
    public virtual void OnInit(HttpContext objHttpContext)
    {
    }
    public virtual void OnRetrieve(string cDefined_Code)
    {
    }
    public virtual void OnDefault()
    {
    }
    public virtual void OnAddNew()
    {
    }
    public virtual void OnUpdate()
    {
    }
    public virtual void OnDelete()
    {
    }
    public virtual void OnUserDef(string cAction_Code, string cDefined_Code)
    {
    }
    public virtual void Process()
    {
      string[] args = ZZEventArgs.Split(';');
      string cDefined_Code = args.Length > 1 ? args[1] : "";
      switch (args[0])
      {
        case "":
          break;
        case "RETRIEVE":
          OnRetrieve(cDefined_Code);
          break;
        case "DEFAULT":
          OnDefault();
          break;
        case "ADDNEW":
          OnAddNew();
          break;
        case "UPDATE":
          OnUpdate();
          break;
        case "DELETE":
          OnDelete();
          break;
        default:
          OnUserDef(args[0], cDefined_Code);
          break;
      }
    }
    public virtual void Render(HtmlTextWriter objTextWriter)
    {
    }
    public void ProcessRequest(HttpContext objHttpContext)
    {
      OnInit(objHttpContext);
      Process();
      HtmlTextWriter objTextWriter = new HtmlTextWriter(objHttpContext.Response.Output);
      Render(objTextWriter);
      objTextWriter.Flush();
    }
    public bool IsReusable
    {
      get { return false; }
    }
  }

  /// <summary>
  /// The page's status values: one set this request, else the request's value, else "".
  /// </summary>
  public class XStatus
  {
    private NameValueCollection _Request = new NameValueCollection();
    internal NameValueCollection VALUES = new NameValueCollection();
    public void OnInit(HttpContext objHttpContext)
    {
      _Request = objHttpContext.Request.QueryString;
    }
    public string this[string cName]
    {
      get { return VALUES[cName] ?? _Request[cName] ?? ""; }
      set { VALUES[cName] = value; }
    }
  }

  /// <summary>
  /// Values kept by screen (UID) and key; they go out as hidden fields ZZPanel.UID.key with the page.
  /// </summary>
  public class WebPanels
  {
    internal SortedDictionary<string, string> VALUES = new SortedDictionary<string, string>();
    public string this[string cUID_CODE, string cKey]
    {
      get
      {
        string value;
        return VALUES.TryGetValue(cUID_CODE + "." + cKey, out value) ? value : "";
      }
      set { VALUES[cUID_CODE + "." + cKey] = value ?? ""; }
    }
    public void setValue(string cUID_CODE, string cKey, VContexts objValue)
    {
      this[cUID_CODE, cKey] = objValue.ToString();
    }
    public VContexts getVContexts(string cUID_CODE, string cKey)
    {
      return new VContexts(this[cUID_CODE, cKey]);
    }
  }

  /// <summary>
  /// The screen's tabs: Create reads back the panel values that the last page posted.
  /// </summary>
  public class dbTab : BLogic
  {
    public WebPanels Panels = new WebPanels();
    public void Create()
    {
      NameValueCollection objRequest = HttpContext.Current.Request.QueryString;
      foreach (string cName in objRequest.AllKeys)
      {
        if (cName != null && cName.StartsWith("ZZPanel."))
        {
          Panels.VALUES[cName.Substring("ZZPanel.".Length)] = objRequest[cName];
        }
      }
    }
  }

  public class AComponent
  {
    public string Name = "";
    public string Caption = "";
    public string Text = "";
    // The view statuses (',' separated) in which the control can be edited, or HIDDEN.
    public string STATUS_CODE = "";
    public int Length = 0;
    public int Height = 0;
    public int Decimal_Point = 0;
    public int COLSPAN = 1;
    public int ROWSPAN = 1;
    public int Index = 0;
    public bool Compulsory = false;
    public bool NEW_LINE = false;
    public bool NEW_CELL = false;
    public bool LINE_REVEAL = false;
    internal string INPUT_TYPE = "text";
  }

  public class WebTextBox : AComponent
  {
    public string OnBlurEvents = "";
  }

  public class WebDateBox : AComponent
  {
    public WebDateBox()
    {
      INPUT_TYPE = "date";
    }
  }

  public class WebCheckBox : AComponent
  {
    public WebCheckBox()
    {
      INPUT_TYPE = "checkbox";
    }
  }

  public class WebFloatBox : AComponent
  {
    public WebFloatBox()
    {
      INPUT_TYPE = "number";
    }
  }

  public class WebHideBox : AComponent
  {
  }

  public class WebCaption : AComponent
  {
  }

  public class XForm
  {
    internal List<AComponent> OBJECTS = new List<AComponent>();
    internal List<AComponent> AUTH_OBJECTS = new List<AComponent>();
    public string UID_CODE = "";
    public string DbName = "";
    public void AddObject(AComponent objControl)
    {
      OBJECTS.Add(objControl);
    }
    // The security and audit captions.
    public void AuthObject(AComponent objControl)
    {
      AUTH_OBJECTS.Add(objControl);
    }
    // The dependencies between fields, plain: XDepend gives none.
    public void AddXDepend(List<VContexts> objDepends)
    {
    }
  }

  /// <summary>
  /// The column choice of the quick lookup: values with captions, and the chosen value in Text.
  /// </summary>
  public class WebOption
  {
    internal List<string[]> OPTIONS = new List<string[]>();
    public string Name = "";
    public string Text = "";
    public string STATUS_CODE = "";
    public string VIEW_STATUS_CODE = "";
    public void Add(string cValue, string cCaption)
    {
      OPTIONS.Add(new string[] { cValue, cCaption });
    }
  }

  public class WebLookup
  {
    public string Name = "Txt_Quick_Search";
    public string Text = "";
    public string UGET_CODE = "";
    public string DbName = "";
    public StreamContext Trans;
    public WebOption XWebOption = new WebOption();
  }

  public class WebBTNS
  {
    internal List<VContexts> BTNS = new List<VContexts>();
  }

  /// <summary>
  /// The grid: the rows of the query USQL_CODE, filtered as ZZQLite filters, each with its PK_DATA,
  /// shown PageSize rows a page.
  /// </summary>
  public class WebCellsPanel
  {
    private List<string[]> _Filters = new List<string[]>();
    public string ZZMUKI_EDITION = "";
    public string Name = "";
    public string UID_CODE = "";
    public string USQL_CODE = "";
    public string STATUS_CODE = "";
    public string DbName = "";
    public string VIEW_STATUS_CODE = "";
    public string VIEW_STAGEU_CODE = "";
    public string ZZEventArgs = "";
    public string Pointer_Value = "";
    public bool IsRender = true;
    public bool WxfLook_Up = false;
    public int PageSize = 15;
    // The grid's own state: the page shown (PAGE).
    public VContexts VIEW_STATUS = new VContexts();
    public StreamContext Trans;
    public Wxf Wxf = new Wxf();
    public void OnInit(HttpContext objHttpContext)
    {
      VIEW_STATUS["PAGE"] = ZZGeneral.XRequest(Name + "_PAGE");
    }
    public void AddXWhereClause(string cKey, string cColumns, string cText)
    {
      _Filters.Add(new string[] { cKey, cColumns, cText });
    }
    public void Process()
    {
      ZZSQLStatement objStatement = new ZZSQLStatement();
      objStatement.Trans = Trans;
      objStatement.Process(USQL_CODE);
      ZZQLite objQLite = objStatement.oZZQLite;
      foreach (string[] filter in _Filters)
      {
        objQLite.AddXWhereClause(filter[0], filter[1], filter[2]);
      }
      objQLite.Make();
      ZZCOLUMN objColumn = new ZZCOLUMN();
      objColumn.Trans = Trans;
      List<bool> keys = new List<bool>();
      Wxf.XDeclareStart();
      foreach (AttributeMapping objMapping in objQLite.AttributeMappings)
      {
        Wxf.XDeclare(objMapping);
        objColumn.getDefault(objMapping.TableName, objMapping.ColumnName);
        keys.Add(objColumn.PK_COLUMN_BIT);
      }
      QueryRows objRows = new QueryRows(Trans);
      objRows.CommandText = objQLite.SQLStatement;
      for (objRows.Open(); !objRows.EOF; objRows.MoveNext())
      {
        List<string> pk = new List<string>();
        Wxf.AddNew();
        for (int i = 0; i < keys.Count; i++)
        {
          string cColumn = objQLite.AttributeMappings[i].ColumnName;
          Wxf[Wxf.COLUMNS[i]] = objRows[i];
          if (keys[i])
          {
            pk.Add(ZZGeneral.Base64Encoder(cColumn + "=" + objRows[i]));
          }
        }
        Wxf.PK_DATA = String.Join("|", pk);
        Wxf.Update();
      }
    }
    internal void Render(StringBuilder html)
    {
      int pages = Math.Max(1, (Wxf.ROWS.Count + PageSize - 1) / PageSize);
      int page = Math.Min(Math.Max(VIEW_STATUS.getInteger("PAGE"), 1), pages);
      Window.Hidden(html, Name + "_PAGE", page.ToString());
      html.Append("<table class=\"ZZGrid\"><tr>");
      foreach (string cColumn in Wxf.COLUMNS)
      {
        html.Append("<th>" + Window.E(cColumn) + "</th>");
      }
      html.Append("</tr>");
      foreach (Dictionary<string, object> row in Wxf.ROWS.Skip((page - 1) * PageSize).Take(PageSize))
      {
        string cPK_DATA = (string)row["PK_DATA"];
        html.Append(cPK_DATA == Pointer_Value ? "<tr class=\"ZZPointer\">" : "<tr>");
        for (int i = 0; i < Wxf.COLUMNS.Count; i++)
        {
          html.Append("<td>");
          if (i == 0)
          {
            Window.Button(html, Convert.ToString(row[Wxf.COLUMNS[i]]), "RETRIEVE;PICKUP", "VIEW", cPK_DATA);
          }
          else
          {
            html.Append(Window.E(row[Wxf.COLUMNS[i]]));
          }
          html.Append("</td>");
        }
        html.Append("</tr>");
      }
      html.Append("</table><div class=\"ZZPages\">");
      for (int p = 1; pages > 1 && p <= pages; p++)
      {
        // A page button reads the class on screen again (RETRIEVE), so it stays with its buttons and captions.
        html.Append("<button type=\"submit\" onclick=\"" + Window.E("this.form." + Name + "_PAGE.value='" + p + "';ZZEvent('RETRIEVE','VIEW','')") + "\""
            + (p == page ? " disabled" : "") + ">" + p + "</button>");
      }
      html.Append("</div>");
    }
  }

  /// <summary>
  /// The page: a POST form with the status and panel values, the tabs, the toolbar, the lookup, the
  /// form controls, the security and audit captions, the grid and the errors of the last action.
  /// </summary>
  public class Window
  {
    private const string SCRIPT = "<script>function ZZEvent(a,s,o){var f=document.forms[0];"
        + "f.ZZEventArgs.value=a;f.ZZEventStatus.value=s;f.ZZEventOpts.value=o;}</script>";
    private WebPanels _Panels = new WebPanels();
    private WebLookup _Lookup = new WebLookup();
    private XForm _Form = new XForm();
    private WebCellsPanel _WxfPanel;
    private WebBTNS _Toolbar = new WebBTNS();
    public StreamContext Trans;
    public string ZZLiveBlock = "";
    public string LOGON_LANG = "";
    public string DbName = "";
    public string UID_CODE = "";
    public string Template = "";
    public string VIEW_STATUS_CODE = "";
    public string VIEW_STAGEU_CODE = "";
    public XStatus WindowsStatus = new XStatus();
    public List<LogisticException> Exceptions = new List<LogisticException>();
    public void AddPanels(WebPanels objPanels)
    {
      _Panels = objPanels;
    }
    public void AddLookUp(WebLookup objLookup)
    {
      _Lookup = objLookup;
    }
    public void AddWebForm(XForm objForm)
    {
      _Form = objForm;
    }
    public void AddWxfPanel(WebCellsPanel objPanel)
    {
      _WxfPanel = objPanel;
    }
    public void AddToolBar(WebBTNS objBTNS)
    {
      _Toolbar = objBTNS;
    }
    /// <summary>
    /// Loads the posted values into the form controls, the lookup and its column option.
    /// </summary>
    public void OnInit(HttpContext objHttpContext)
    {
      foreach (AComponent objControl in _Form.OBJECTS)
      {
        objControl.Text = ZZGeneral.XRequest(objControl.Name);
      }
      _Lookup.Text = ZZGeneral.XRequest(_Lookup.Name);
      _Lookup.XWebOption.Text = ZZGeneral.XRequest(_Lookup.XWebOption.Name);
    }
    internal static string E(object objValue)
    {
      return HttpUtility.HtmlEncode(Convert.ToString(objValue));
    }
    internal static void Hidden(StringBuilder html, string cName, string cValue)
    {
      html.Append("<input type=\"hidden\" name=\"" + E(cName) + "\" value=\"" + E(cValue) + "\">");
    }
    // A submit button that posts the event, its status and options.
    internal static void Button(StringBuilder html, string cCaption, string cEventArgs, string cEventStatus, string cEventOpts)
    {
      html.Append("<button type=\"submit\" onclick=\"" + E("ZZEvent('" + cEventArgs + "','" + cEventStatus + "','" + cEventOpts + "')") + "\">"
          + E(cCaption) + "</button> ");
    }
    private static bool Holds(string cList, string cItem)
    {
      return Array.IndexOf(cList.Split(','), cItem) >= 0;
    }
    public void Render(HtmlTextWriter objTextWriter)
    {
      StringBuilder html = new StringBuilder();
      html.Append("<!DOCTYPE html><html><head><meta charset=\"utf-8\"><title>" + E(UID_CODE) + "</title>" + SCRIPT
          + "</head><body><form method=\"post\">");
      Hidden(html, "IsPostBack", "Y");
      WindowsStatus["ZZLiveBlock"] = WindowsStatus["ZZLiveBlock"];
      foreach (string cName in WindowsStatus.VALUES)
      {
        Hidden(html, cName, WindowsStatus[cName]);
      }
      foreach (string cName in new string[] { "ZZEventArgs", "ZZEventStatus", "ZZEventOpts" })
      {
        Hidden(html, cName, "");
      }
      List<string> tabs = new List<string>();
      foreach (KeyValuePair<string, string> panel in _Panels.VALUES)
      {
        Hidden(html, "ZZPanel." + panel.Key, panel.Value);
        string cTab = panel.Key.Substring(0, panel.Key.IndexOf('.'));
        if (!tabs.Contains(cTab))
        {
          tabs.Add(cTab);
        }
      }
      html.Append("<div class=\"ZZTabs\">");
      foreach (string cTab in tabs)
      {
        Button(html, cTab, "RETRIEVE;ACTIVETAB", "VIEW", "");
      }
      html.Append("</div><div class=\"ZZToolbar\">");
      foreach (VContexts objButton in _Toolbar.BTNS)
      {
        if (Holds(objButton.getValue("VIEW_STATUS"), VIEW_STATUS_CODE))
        {
          Button(html, objButton.getValue("CAPTION"), objButton.getValue("EVENT_ARGS"), objButton.getValue("EVENT_STATUS"), "");
        }
      }
      html.Append("</div><div class=\"ZZLookup\"><input name=\"" + E(_Lookup.Name) + "\" value=\"" + E(_Lookup.Text) + "\"> ");
      WebOption objOption = _Lookup.XWebOption;
      if (objOption.STATUS_CODE == "HIDDEN")
      {
        Hidden(html, objOption.Name, objOption.OPTIONS.Count > 0 ? objOption.OPTIONS[0][0] : "");
      }
      else
      {
        html.Append("<select name=\"" + E(objOption.Name) + "\"><option value=\"\"></option>");
        foreach (string[] option in objOption.OPTIONS)
        {
          html.Append("<option value=\"" + E(option[0]) + "\"" + (option[0] == objOption.Text ? " selected" : "") + ">" + E(option[1]) + "</option>");
        }
        html.Append("</select> ");
      }
      Button(html, "Find", "RETRIEVE;LOOKUP", "VIEW", "");
      html.Append("</div><table class=\"ZZForm\">");
      foreach (AComponent objControl in _Form.OBJECTS.OrderBy(c => c.Index))
      {
        if (objControl.STATUS_CODE == "HIDDEN")
        {
          html.Append("<tr hidden><td>");
          Hidden(html, objControl.Name, objControl.Text);
          html.Append("</td></tr>");
          continue;
        }
        html.Append("<tr><th>" + E(objControl.Caption) + (objControl.Compulsory ? " <b class=\"ZZCompulsory\">*</b>" : "")
            + "</th><td><input type=\"" + objControl.INPUT_TYPE + "\" name=\"" + E(objControl.Name) + "\"");
        if (objControl.INPUT_TYPE == "checkbox")
        {
          html.Append(" value=\"Y\"" + (objControl.Text == "Y" ? " checked" : ""));
        }
        else
        {
          html.Append(" value=\"" + E(objControl.Text) + "\"" + (objControl.Length > 0 ? " maxlength=\"" + objControl.Length + "\"" : ""));
        }
        html.Append((Holds(objControl.STATUS_CODE, VIEW_STATUS_CODE) ? "" : objControl.INPUT_TYPE == "checkbox" ? " onclick=\"return false\"" : " readonly")
            + "></td></tr>");
      }
      html.Append("</table><div class=\"ZZAuth\">");
      foreach (AComponent objCaption in _Form.AUTH_OBJECTS)
      {
        html.Append((objCaption.NEW_LINE ? "<br>" : "") + "<span id=\"" + E(objCaption.Name) + "\">" + E(objCaption.Caption) + ": "
            + E(objCaption.Text) + "</span> ");
      }
      html.Append("</div>");
      if (_WxfPanel != null)
      {
        _WxfPanel.Render(html);
      }
      html.Append("<ul class=\"ZZErrors\">");
      foreach (LogisticException objException in Exceptions)
      {
        html.Append("<li>" + E(objException.Name + " " + objException.Logistic + " " + objException.Refx) + "</li>");
      }
      html.Append("</ul></form></body></html>");
      objTextWriter.Write(html.ToString());
    }
  }
}
