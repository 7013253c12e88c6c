// Stand-in for the maker's rules and settings (namespaces Ixlelin.Framework.Business, .Presentation,
// .ExceptionControl and .Util), which cannot be had: each reads its rows from the framework tables of
// stubs/ixlelin.sql in the screen's SQLite database.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Configuration;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using Dot.StreamObject;
using Ixlelin.Framework.UI;

namespace Ixlelin.Framework.Business
{
  /// <summary>
  /// Base of the rules: the transaction, the live block and the logon they work for, and the screen
  /// (UID_CODE) of those that read per screen.
  /// </summary>
  public class BLogic
  {
    public StreamContext Trans;
    public string ZZLiveBlock = "";
    public string ZZLOGON_ID = "";
    public string UID_CODE = "";
  }

  public class ZZDocsPermission : BLogic
  {
    public bool AccessRight(string cUID_CODE, string cLOGON_ID, string cRIGHT_CODE)
    {
      return Trans.Query("SELECT 1 FROM ZZDOCSRIGHT WHERE UID_CODE = @p0 AND LOGON_ID = @p1 AND RIGHT_CODE = @p2",
          cUID_CODE, cLOGON_ID, cRIGHT_CODE).Count > 0;
    }
  }

  public class ZZDataPermission : BLogic
  {
    public string TABLE_NAME = "";
    public VContexts ACCESS_AUTH = new VContexts();
    /// <summary>
    /// Loads the logon's security codes and right on TABLE_NAME.
    /// </summary>
    public void DataAccessRight()
    {
      List<VContexts> rows = Trans.Query("SELECT * FROM ZZDATARIGHT WHERE LOGON_ID = @p0 AND TABLE_NAME = @p1", ZZLOGON_ID, TABLE_NAME);
      ACCESS_AUTH = rows.Count > 0 ? rows[0] : new VContexts();
    }
    // The host's record-level security: a plain stand-in that leaves the condition as it is.
    public void AccessCondition(Condition objCondition)
    {
    }
    public void UpdateCondition(Condition objCondition)
    {
    }
    public void DeleteCondition(Condition objCondition)
    {
    }
  }

  public class ZZDefault : BLogic
  {
    /// <summary>
    /// The configured default of the screen's column, else the value given.
    /// </summary>
    public string getDefault(string cColumn, string cValue)
    {
      List<VContexts> rows = Trans.Query("SELECT DEFAULT_VALUE FROM ZZDEFAULT WHERE UID_CODE = @p0 AND COLUMN_NAME = @p1", UID_CODE, cColumn);
      return rows.Count > 0 ? rows[0].getValue("DEFAULT_VALUE") : cValue;
    }
  }

  public class ZZSetting : BLogic
  {
    public bool getBoolean(string cCode, string cDefault)
    {
      List<VContexts> rows = Trans.Query("SELECT SETTING_VALUE FROM ZZSETTING WHERE SETTING_CODE = @p0", cCode);
      return VContexts.IsTrue(rows.Count > 0 ? rows[0]["SETTING_VALUE"] : cDefault);
    }
  }

  public class ZZSQLStatement : BLogic
  {
    public int Restrict = 0;
    public ZZQLite oZZQLite;
    /// <summary>
    /// Loads the statement that ZZUSQL holds under the code.
    /// </summary>
    public void Process(string cUSQL_CODE)
    {
      List<VContexts> rows = Trans.Query("SELECT SQL_TEXT FROM ZZUSQL WHERE USQL_CODE = @p0", cUSQL_CODE);
      oZZQLite = new ZZQLite(Trans, rows[0]["SQL_TEXT"]);
    }
  }

  /// <summary>
  /// A SELECT of TABLE.COLUMN items and the filters added to it; Make puts them before a trailing
  /// ORDER BY and hands their values to the context for the QueryRows that runs SQLStatement.
  /// </summary>
  public class ZZQLite
  {
    private StreamContext _Trans;
    private string _Select;
    private List<string> _Filters = new List<string>();
    private List<object> _Values = new List<object>();
    public List<AttributeMapping> AttributeMappings = new List<AttributeMapping>();
    public string SQLStatement = "";
    internal ZZQLite(StreamContext objTrans, string cSelect)
    {
      _Trans = objTrans;
      _Select = cSelect;
      Match objList = Regex.Match(cSelect, @"^\s*SELECT\s+(.*?)\s+FROM\s", RegexOptions.IgnoreCase | RegexOptions.Singleline);
      foreach (string item in objList.Groups[1].Value.Split(','))
      {
        string[] parts = item.Trim().Split('.');
        AttributeMapping objMapping = new AttributeMapping();
        objMapping.TableName = parts.Length > 1 ? parts[0] : "";
        objMapping.ColumnName = parts[parts.Length - 1];
        objMapping.Name = objMapping.ColumnName;
        AttributeMappings.Add(objMapping);
      }
    }
    /// <summary>
    /// The text is contained in the column; with the key ZZLOOKUP_ANY_COLUMN, in any of the ';'
    /// separated columns. Empty columns or text add nothing.
    /// </summary>
    public void AddXWhereClause(string cKey, string cColumns, string cText)
    {
      if (String.IsNullOrEmpty(cColumns) || String.IsNullOrEmpty(cText))
      {
        return;
      }
      List<string> terms = new List<string>();
      foreach (string column in cKey == "ZZLOOKUP_ANY_COLUMN" ? cColumns.Split(';') : new string[] { cColumns })
      {
        if (column != "")
        {
          terms.Add("instr(" + column + ", @p" + _Values.Count + ") > 0");
        }
      }
      if (terms.Count > 0)
      {
        _Filters.Add("(" + String.Join(" OR ", terms) + ")");
        _Values.Add(cText);
      }
    }
    public void Make()
    {
      Match objOrderBy = Regex.Match(_Select, @"\s+ORDER\s+BY\s.*$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
      SQLStatement = _Select.Substring(0, _Select.Length - objOrderBy.Length)
          + (_Filters.Count > 0 ? " WHERE " + String.Join(" AND ", _Filters) : "") + objOrderBy.Value;
      _Trans.STATEMENT_VALUES[SQLStatement] = _Values.ToArray();
    }
  }

  public class ZZCOLUMN : BLogic
  {
    public bool PK_COLUMN_BIT = false;
    public void getDefault(string cTable, string cColumn)
    {
      PK_COLUMN_BIT = Trans.KeysOf(cTable).Contains(cColumn);
    }
  }

  /// <summary>
  /// The host's sign-in, plain: each live block's LOGON_ID and LOGON_LANG from ZZLIVEBLOCK.
  /// </summary>
  public class XLiveManagement
  {
    private static XLiveManagement _Instance = new XLiveManagement();
    public string DbName = "";
    public static XLiveManagement getInstance()
    {
      return _Instance;
    }
    public VContexts this[string cZZLiveBlock]
    {
      get
      {
        List<VContexts> rows = new StreamContext(DbName).Query("SELECT * FROM ZZLIVEBLOCK WHERE LIVE_BLOCK = @p0", cZZLiveBlock);
        return rows.Count > 0 ? rows[0] : new VContexts();
      }
    }
  }

  public class ZZCaptions
  {
    private NameValueCollection _Captions = new NameValueCollection();
    public string DbName = "";
    public void LoadCaption()
    {
      foreach (VContexts row in new StreamContext(DbName).Query("SELECT UID_CODE, LABEL_ID, CAPTION FROM ZZCAPTION"))
      {
        _Captions[row["UID_CODE"] + "." + row["LABEL_ID"]] = row["CAPTION"];
      }
    }
    /// <summary>
    /// The caption of the screen's label, or the label id itself when there is none.
    /// </summary>
    public string Caption(string cUID_CODE, string cLABEL_ID)
    {
      return _Captions[cUID_CODE + "." + cLABEL_ID] ?? cLABEL_ID;
    }
  }

  /// <summary>
  /// The screen's custom fields, by ORDINAL.
  /// </summary>
  public class ZZCDF : BLogic
  {
    public List<VContexts> ZZCDFS = new List<VContexts>();
    public void Process()
    {
      ZZCDFS = Trans.Query("SELECT * FROM ZZCDF WHERE UID_CODE = @p0 ORDER BY ORDINAL", UID_CODE);
    }
  }

  public class XOption : BLogic
  {
  }

  /// <summary>
  /// The buttons of each ';' separated set code whose data status fits (BTNS is null when none).
  /// </summary>
  public class ZZBTNS : BLogic
  {
    public string BTNS_CODE = "";
    public string BTN_CLASS_CODE = "";
    public string DATA_STATUS_CODE = "";
    public string VIEW_STAGEU_CODE = "";
    public List<VContexts> BTNS;
    public virtual void Process()
    {
      List<VContexts> found = new List<VContexts>();
      foreach (string cCode in BTNS_CODE.Split(';'))
      {
        foreach (VContexts row in Trans.Query("SELECT * FROM ZZBTNS WHERE BTNS_CODE = @p0 ORDER BY ORDINAL", cCode))
        {
          if (row.getValue("DATA_STATUS") == "" || row.getValue("DATA_STATUS") == DATA_STATUS_CODE)
          {
            found.Add(row);
          }
        }
      }
      BTNS = found.Count > 0 ? found : null;
    }
  }

  public class dbToolbar : ZZBTNS
  {
    public WebBTNS XWebBTNS = new WebBTNS();
    public override void Process()
    {
      base.Process();
      XWebBTNS.BTNS = BTNS ?? new List<VContexts>();
    }
  }
}

namespace Ixlelin.Framework.Presentation
{
  // The key library, plain: this screen keys its rows by the code typed in.
  public class ZZHDKeyLib : Ixlelin.Framework.Business.BLogic
  {
  }
}

namespace Ixlelin.Framework.ExceptionControl
{
  // The dependencies between fields, plain: there are none.
  public class XDepend : Ixlelin.Framework.Business.BLogic
  {
    public List<VContexts> Depends = new List<VContexts>();
    public void Process()
    {
    }
  }
}

namespace Ixlelin.Framework.Util
{
  public class XConvert : Ixlelin.Framework.Business.BLogic
  {
    public string ToString(object objValue)
    {
      return objValue == null ? "" : objValue.ToString();
    }
    public string ToDateTimeString(DateTime objDate)
    {
      return objDate == DateTime.MinValue ? "" : objDate.ToString("yyyy/MM/dd HH:mm:ss", CultureInfo.InvariantCulture);
    }
  }

  public static class ZZGeneral
  {
    public static string Base64Encoder(string cText)
    {
      return Convert.ToBase64String(Encoding.UTF8.GetBytes(cText));
    }
    /// <summary>
    /// The current request's value of the name, or "".
    /// </summary>
    public static string XRequest(string cName)
    {
      return HttpContext.Current.Request.QueryString[cName] ?? "";
    }
    /// <summary>
    /// The setting DbName of the config file: the path of the SQLite database. The file is opened as
    /// the program's own, since System.Web's configuration takes over ConfigurationManager.AppSettings.
    /// </summary>
    public static string DbName()
    {
      KeyValueConfigurationElement objSetting = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None).AppSettings.Settings["DbName"];
      return objSetting == null ? "" : objSetting.Value;
    }
  }
}
