// Stand-in for the maker's data layer (namespace Dot.StreamObject), which cannot be had: a context on a
// SQLite file through Mono.Data.Sqlite, entities, criteria, queries and row sets. Every value is bound as
// a parameter.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.Reflection;
using System.Text;
using System.Web;
using Mono.Data.Sqlite;

namespace Dot.StreamObject
{
  /// <summary>
  /// A SQLite file. Without Writeable each command runs on a connection of its own; Writeable opens one
  /// connection and a transaction that Commit ends and begins again.
  /// </summary>
  public class StreamContext
  {
    private string _DbName;
    private SqliteConnection _Connection;
    private SqliteTransaction _Transaction;
    // The values of each statement that ZZQLite made, by its text, for the QueryRows that runs it.
    internal Dictionary<string, object[]> STATEMENT_VALUES = new Dictionary<string, object[]>();

    public StreamContext(string dbName)
    {
      _DbName = dbName;
    }
    public bool Writeable
    {
      get { return _Transaction != null; }
      set
      {
        if (value && _Transaction == null)
        {
          _Connection = Connect();
          _Transaction = _Connection.BeginTransaction();
        }
      }
    }
    public void Commit()
    {
      _Transaction.Commit();
      _Transaction = _Connection.BeginTransaction();
    }
    public void RollBack()
    {
      if (_Transaction != null)
      {
        _Transaction.Rollback();
        _Transaction = _Connection.BeginTransaction();
      }
    }
    public void Close()
    {
      if (_Connection != null)
      {
        _Connection.Close();
      }
      _Connection = null;
      _Transaction = null;
    }
    private SqliteConnection Connect()
    {
      SqliteConnection objConnection = new SqliteConnection("Data Source=" + _DbName);
      objConnection.Open();
      return objConnection;
    }
    /// <summary>
    /// Runs one statement with its values bound as @p0, @p1, ... and gives its rows as text.
    /// </summary>
    internal List<VContexts> Query(string cSQL, params object[] values)
    {
      List<VContexts> rows = new List<VContexts>();
      SqliteConnection objConnection = _Transaction != null ? _Connection : Connect();
      try
      {
        using (SqliteCommand objCommand = objConnection.CreateCommand())
        {
          objCommand.CommandText = cSQL;
          objCommand.Transaction = _Transaction;
          for (int i = 0; i < values.Length; i++)
          {
            object value = values[i];
            if (value is DateTime)
            {
              value = (DateTime)value == DateTime.MinValue ? null : ((DateTime)value).ToString("yyyy-MM-dd HH:mm:ss");
            }
            objCommand.Parameters.AddWithValue("@p" + i, value ?? DBNull.Value);
          }
          using (SqliteDataReader objReader = objCommand.ExecuteReader())
          {
            while (objReader.Read())
            {
              VContexts row = new VContexts();
              for (int i = 0; i < objReader.FieldCount; i++)
              {
                row.Add(objReader.GetName(i), objReader.IsDBNull(i) ? null : Convert.ToString(objReader.GetValue(i), CultureInfo.InvariantCulture));
              }
              rows.Add(row);
            }
          }
        }
      }
      finally
      {
        if (objConnection != _Connection)
        {
          objConnection.Close();
        }
      }
      return rows;
    }
    internal List<string> KeysOf(string cTable)
    {
      List<string> keys = new List<string>();
      foreach (VContexts row in Query("SELECT name FROM pragma_table_info(@p0) WHERE pk > 0 ORDER BY pk", cTable))
      {
        keys.Add(row["name"]);
      }
      return keys;
    }
    private static string TableOf(Type objType)
    {
      return objType.Name.Substring(0, objType.Name.Length - "Entity".Length);
    }
    private static PropertyInfo[] ColumnsOf(Type objType)
    {
      return objType.GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
    }
    private string KeyCondition(EntityObject objEntity, List<object> values)
    {
      List<string> terms = new List<string>();
      foreach (string key in KeysOf(TableOf(objEntity.GetType())))
      {
        terms.Add(key + " = @p" + values.Count);
        values.Add(objEntity.GetType().GetProperty(key).GetValue(objEntity, null));
      }
      return String.Join(" AND ", terms);
    }
    private static void Load(EntityObject objEntity, VContexts row)
    {
      foreach (PropertyInfo objProperty in ColumnsOf(objEntity.GetType()))
      {
        string value = row[objProperty.Name];
        Type objType = objProperty.PropertyType;
        objProperty.SetValue(objEntity, value == null ? (objType == typeof(string) ? "" : Activator.CreateInstance(objType))
            : Convert.ChangeType(value, objType, CultureInfo.InvariantCulture), null);
      }
      objEntity.Verified = true;
    }
    public List<T> RetrieveEntitys<T>(CriteriaRetrieve objCriteria) where T : EntityObject
    {
      List<object> values = new List<object>();
      string cSQL = "SELECT * FROM " + TableOf(objCriteria.ENTITY_TYPE) + objCriteria.Clauses(values);
      List<T> found = new List<T>();
      foreach (VContexts row in Query(cSQL, values.ToArray()))
      {
        T objEntity = (T)Activator.CreateInstance(objCriteria.ENTITY_TYPE);
        Load(objEntity, row);
        found.Add(objEntity);
      }
      return found;
    }
    /// <summary>
    /// The first entity that the criteria find, or null.
    /// </summary>
    public EntityObject RetrieveEntity(CriteriaRetrieve objCriteria)
    {
      List<EntityObject> found = RetrieveEntitys<EntityObject>(objCriteria);
      return found.Count > 0 ? found[0] : null;
    }
    /// <summary>
    /// Loads the entity's row by its primary key; the entity is Verified when the row exists.
    /// </summary>
    public void RetrieveEntity(EntityObject objEntity)
    {
      List<object> values = new List<object>();
      string cSQL = "SELECT * FROM " + TableOf(objEntity.GetType()) + " WHERE " + KeyCondition(objEntity, values);
      foreach (VContexts row in Query(cSQL, values.ToArray()))
      {
        Load(objEntity, row);
      }
    }
    /// <summary>
    /// Updates a Verified entity's row by its key, else inserts it.
    /// </summary>
    public void SaveChanges(EntityObject objEntity)
    {
      List<string> columns = new List<string>();
      List<string> names = new List<string>();
      List<object> values = new List<object>();
      foreach (PropertyInfo objProperty in ColumnsOf(objEntity.GetType()))
      {
        columns.Add(objProperty.Name);
        names.Add("@p" + values.Count);
        values.Add(objProperty.GetValue(objEntity, null));
      }
      string cTable = TableOf(objEntity.GetType());
      if (objEntity.Verified)
      {
        List<string> sets = new List<string>();
        for (int i = 0; i < columns.Count; i++)
        {
          sets.Add(columns[i] + " = " + names[i]);
        }
        Query("UPDATE " + cTable + " SET " + String.Join(", ", sets) + " WHERE " + KeyCondition(objEntity, values), values.ToArray());
      }
      else
      {
        Query("INSERT INTO " + cTable + " (" + String.Join(", ", columns) + ") VALUES (" + String.Join(", ", names) + ")", values.ToArray());
        objEntity.Verified = true;
      }
    }
    public void DeleteEntity(EntityObject objEntity)
    {
      List<object> values = new List<object>();
      Query("DELETE FROM " + TableOf(objEntity.GetType()) + " WHERE " + KeyCondition(objEntity, values), values.ToArray());
    }
  }

  /// <summary>
  /// Base of every entity: Verified once its row has been read from or written to the database.
  /// </summary>
  public class EntityObject
  {
    public bool Verified = false;
  }

  [AttributeUsage(AttributeTargets.Property)]
  public class AttributeMapping : Attribute
  {
    public string TableName = "";
    public string ColumnName = "";
    public string Name = "";
  }

  /// <summary>
  /// A business error: the field it names, the rule that failed and a reference value.
  /// </summary>
  public class LogisticException : Exception
  {
    public string Name;
    public string Logistic;
    public string Refx;
    public LogisticException(string cName, string cLogistic, string cRefx) : base(cName + " " + cLogistic + " " + cRefx)
    {
      Name = cName;
      Logistic = cLogistic;
      Refx = cRefx;
    }
  }

  public static class Util
  {
    public static bool IsNullOrEmpty(string cText)
    {
      return String.IsNullOrEmpty(cText);
    }
  }

  /// <summary>
  /// Trace to the standard error: Debug only while IXLELIN_DEBUG_LOG is on, Error always.
  /// </summary>
  public static class ZZTrace
  {
    public static bool IXLELIN_DEBUG_LOG = false;
    public static void Debug(string cFile, string cText)
    {
      if (IXLELIN_DEBUG_LOG)
      {
        Console.Error.WriteLine(cFile + " " + cText);
      }
    }
    public static void Error(string cFile, object objError)
    {
      Console.Error.WriteLine(cFile + " " + objError);
    }
  }

  public class XEventArgs
  {
    public string UDEF_CODE = "";
    public string Events = "";
    public string STATUS_CODE = "";
    public string Sender = "";
    // 0 is no limit.
    public int Top = 0;
    public NameValueCollection Data = new NameValueCollection();
  }

  /// <summary>
  /// A set of named text values (one row, or a panel value) that reads "" or 0 where a name is absent.
  /// </summary>
  public class VContexts : NameValueCollection
  {
    public VContexts()
    {
    }
    public VContexts(string cText)
    {
      Add(HttpUtility.ParseQueryString(cText));
    }
    public string getValue(string cName)
    {
      return this[cName] ?? "";
    }
    public int getInteger(string cName)
    {
      int value;
      int.TryParse(this[cName], out value);
      return value;
    }
    public bool getBoolean(string cName)
    {
      return IsTrue(this[cName]);
    }
    internal static bool IsTrue(string cValue)
    {
      return Array.IndexOf(new string[] { "YES", "Y", "TRUE", "1" }, (cValue ?? "").Trim().ToUpperInvariant()) >= 0;
    }
    public override string ToString()
    {
      List<string> pairs = new List<string>();
      foreach (string name in AllKeys)
      {
        pairs.Add(HttpUtility.UrlEncode(name) + "=" + HttpUtility.UrlEncode(this[name]));
      }
      return String.Join("&", pairs);
    }
  }

  public class CriteriaRetrieve
  {
    internal Type ENTITY_TYPE;
    private Condition _Condition = new Condition();
    private List<string> _OrderBy = new List<string>();
    // 0 is no limit.
    public int Top = 0;
    public CriteriaRetrieve(Type objType)
    {
      ENTITY_TYPE = objType;
    }
    public Condition NewCondition()
    {
      _Condition = new Condition();
      return _Condition;
    }
    public void OrderBy(string cColumn, bool booAsc)
    {
      _OrderBy.Add(cColumn + (booAsc ? " ASC" : " DESC"));
    }
    internal string Clauses(List<object> values)
    {
      string cWhere = _Condition.Clause(values);
      string cSQL = (cWhere != "" ? " WHERE " + cWhere : "") + (_OrderBy.Count > 0 ? " ORDER BY " + String.Join(", ", _OrderBy) : "");
      if (Top > 0)
      {
        cSQL = cSQL + " LIMIT @p" + values.Count;
        values.Add(Top);
      }
      return cSQL;
    }
  }

  /// <summary>
  /// Terms AND-ed together; the groups that NewCondition makes are OR-ed with each other and AND-ed with
  /// the terms, and an empty group is left out.
  /// </summary>
  public class Condition
  {
    private List<string> _Terms = new List<string>();
    private List<object> _Values = new List<object>();
    private List<Condition> _Groups = new List<Condition>();
    public void Equals(string cColumn, object objValue)
    {
      Term(cColumn + " = @", objValue);
    }
    public void GreaterThan(string cColumn, object objValue)
    {
      Term(cColumn + " > @", objValue);
    }
    public void LessThan(string cColumn, object objValue)
    {
      Term(cColumn + " < @", objValue);
    }
    /// <summary>
    /// The column contains the text; an empty column name adds nothing.
    /// </summary>
    public void Expression(string cColumn, string cText)
    {
      if (cColumn != "")
      {
        Term("instr(" + cColumn + ", @) > 0", cText);
      }
    }
    public Condition NewCondition()
    {
      Condition objGroup = new Condition();
      _Groups.Add(objGroup);
      return objGroup;
    }
    // The "@" that ends a term's text is where its value goes.
    private void Term(string cText, object objValue)
    {
      _Terms.Add(cText);
      _Values.Add(objValue);
    }
    internal string Clause(List<object> values)
    {
      List<string> parts = new List<string>();
      for (int i = 0; i < _Terms.Count; i++)
      {
        int at = _Terms[i].LastIndexOf('@');
        parts.Add(_Terms[i].Substring(0, at + 1) + "p" + values.Count + _Terms[i].Substring(at + 1));
        values.Add(_Values[i]);
      }
      List<string> groups = new List<string>();
      foreach (Condition objGroup in _Groups)
      {
        string cGroup = objGroup.Clause(values);
        if (cGroup != "")
        {
          groups.Add(cGroup);
        }
      }
      if (groups.Count > 0)
      {
        parts.Add("(" + String.Join(" OR ", groups) + ")");
      }
      return parts.Count == 0 ? "" : "(" + String.Join(" AND ", parts) + ")";
    }
  }

  /// <summary>
  /// The rows of a statement, read one after another.
  /// </summary>
  public class QueryRows
  {
    private StreamContext _Trans;
    private List<VContexts> _Rows = new List<VContexts>();
    private int _Index = 0;
    public string CommandText = "";
    // 0 is no limit.
    public int Top = 0;
    public QueryRows(StreamContext objTrans)
    {
      _Trans = objTrans;
    }
    public void Open()
    {
      object[] values;
      _Trans.STATEMENT_VALUES.TryGetValue(CommandText, out values);
      _Rows = _Trans.Query(CommandText, values ?? new object[0]);
      if (Top > 0 && _Rows.Count > Top)
      {
        _Rows.RemoveRange(Top, _Rows.Count - Top);
      }
      _Index = 0;
    }
    public bool EOF
    {
      get { return _Index >= _Rows.Count; }
    }
    public object this[int index]
    {
      get { return _Rows[_Index].Get(index); }
    }
    public void MoveNext()
    {
      _Index = _Index + 1;
    }
    public void Close()
    {
      _Rows.Clear();
    }
  }

  /// <summary>
  /// A row set for a grid: the declared columns and the rows, each with its PK_DATA.
  /// </summary>
  public class Wxf
  {
    private Dictionary<string, object> _Row = new Dictionary<string, object>();
    public List<string> COLUMNS = new List<string>();
    public List<Dictionary<string, object>> ROWS = new List<Dictionary<string, object>>();
    public void XDeclareStart()
    {
      COLUMNS.Clear();
      ROWS.Clear();
    }
    public void XDeclare(AttributeMapping objMapping)
    {
      COLUMNS.Add(objMapping.Name);
    }
    public void XDeclareFinal()
    {
    }
    public void AddNew()
    {
      _Row = new Dictionary<string, object>();
    }
    public object this[string cName]
    {
      set { _Row[cName] = value; }
    }
    public string PK_DATA
    {
      set { _Row["PK_DATA"] = value; }
    }
    public void Update()
    {
      ROWS.Add(_Row);
    }
  }

  /// <summary>
  /// Splits "name=value" pairs joined by Separator; with DecodeBase64 each pair is UTF-8 Base64, as
  /// ZZGeneral.Base64Encoder writes it.
  /// </summary>
  public class Spliter
  {
    private string _Text;
    private NameValueCollection _Values = new NameValueCollection();
    public char Separator = '|';
    public char Separatorb = '=';
    public bool DecodeBase64 = false;
    public Spliter(string cText)
    {
      _Text = cText ?? "";
    }
    public void Split()
    {
      foreach (string part in _Text.Split(Separator))
      {
        string pair = DecodeBase64 ? Encoding.UTF8.GetString(Convert.FromBase64String(part)) : part;
        int at = pair.IndexOf(Separatorb);
        if (at > 0)
        {
          _Values[pair.Substring(0, at)] = pair.Substring(at + 1);
        }
      }
    }
    public string this[string cName]
    {
      get { return _Values[cName] ?? ""; }
    }
  }
}
