/*
 * Maintains rows of the CLASSTM table, keyed by CLASS_CODE and carrying CLASS_NAME01, for the
 * screen code UID02103A. Initialize copies Trans, ZZLOGON_ID and ZZLiveBlock from the base object
 * into the helper objects, so it has to run before the other methods. Search, Retrieves, AddNew,
 * Update and Delete each check a document permission first. Failures are reported by adding
 * LogisticException entries to the entity's Exceptions list rather than by throwing. AddNew and
 * Update run Verify before writing; Retrieves fetches one row for first/last/next/previous
 * navigation, and Search fills a Wxf grid from the QID02103A query.
 */
using System;
using System.Collections.Generic;
using System.Web;

using Ixlelin.Framework;
using Ixlelin.Framework.Business;
using Ixlelin.Framework.Presentation;
using Ixlelin.Framework.Util;
using Dot.StreamObject;
using Ixlelin.Entity;

namespace Ixlelin.UserPanel
{
  /// <summary>
  /// Every method takes a UID02103AE, changes that same instance in place and returns it. Callers
  /// read the outcome from its Exceptions list and from DATA_STATUS_CODE, which successful
  /// Retrieves, AddNew and Update calls set to "Verified".
  /// </summary>
  public class UID02103AM : BLogic
  {
    #region  宣告變數
    /*******************************************************************************************************************
    '* 宣告變數
    '****************************************************************************************************************** */
    private const   string   ZFILE_NAME           = "UID02103AM";
    private const   string   IXLELIN_EDITION         = "MIN";
          /// <summary>
          /// Only Update and Delete assign this field; Retrieves declares a local of the same name
          /// that hides it.
          /// </summary>
          Dot.StreamObject.CriteriaRetrieve   objRetrieveEntity;
          List<EntityObject>  objEntityContainer;
          /// <summary>
          /// Shared by Retrieves, Update and Delete, each of which replaces it with a new condition
          /// from its own retrieve object before adding criteria.
          /// </summary>
          Condition             objCondition;

          /// <summary>
          /// Supplies field defaults through getDefault and is tagged with UID_CODE in the
          /// constructor.
          /// </summary>
          ZZDefault               objDefault      = new ZZDefault();
          /// <summary>
          /// Adds row-level permission criteria to conditions and yields the security codes stamped
          /// on new CLASSTM rows.
          /// </summary>
          ZZDataPermission        _DataPermission = new ZZDataPermission();
          /// <summary>
          /// Answers per-action permission checks for the screen: ACCESS, ADDNEW, UPDATE and
          /// DELETE.
          /// </summary>
          ZZDocsPermission        _DocsPermission = new ZZDocsPermission();
          /// <summary>
          /// Read in Retrieves for the ZZOrderByAsc flag that fixes the sort direction.
          /// </summary>
          ZZSetting               _Setting        = new ZZSetting();
          /// <summary>
          /// Turns the audit date values into the strings placed in UZADD_DATE and UZCHG_DATE.
          /// </summary>
          XConvert                _Convert        = new XConvert();
    #endregion  end of 宣告變數

    #region  建構式
    /****************************************************************************
    '* 建構式
    '* 內容包含：
    '*    _CONSTRUCTOR
    '*******************************************************************************
    '*/
    public UID02103AM()
    {
      /* 取得物件之自訂記號 */
      objDefault.UID_CODE  = "UID02103A";
    }
    #endregion

    #region  *** Public Function ***
    #region   *** 初  始  化 ***
    /*******************************************************************************************************************
    '* 初  始  化
    '******************************************************************************************************************/
    public void Initialize()
    {
      // The helpers receive the transaction and logon id only here, so a call made before
      // Initialize leaves them without Trans.
      objDefault.ZZLiveBlock  = this.ZZLiveBlock;
      objDefault.Trans      = this.Trans;
      objDefault.ZZLOGON_ID = this.ZZLOGON_ID;
      
      _Convert.ZZLiveBlock  = this.ZZLiveBlock;
      _Convert.Trans        = this.Trans;
      
      _DataPermission.ZZLiveBlock  = this.ZZLiveBlock;
      _DataPermission.Trans        = this.Trans;
      // The table name must be set before DataAccessRight so the rights are worked out for
      // CLASSTM; AddNew repeats these two steps before reading ACCESS_AUTH.
      _DataPermission.TABLE_NAME   = "CLASSTM";
      _DataPermission.ZZLOGON_ID   = this.ZZLOGON_ID;
      _DataPermission.DataAccessRight();
      
      _DocsPermission.ZZLiveBlock = this.ZZLiveBlock;
      _DocsPermission.Trans       = this.Trans;

      _Setting.ZZLOGON_ID = this.ZZLOGON_ID;
      _Setting.Trans      = this.Trans;
    }
    #endregion   end of ***初  始  化 ***
    
    #region   *** 資  料  驗  證 ***
    /*******************************************************************************************************************
    '* 資  料  驗  證
    '* 傳入引數UID02103AE Entity，回傳 UID02103AE Entity
    '* 
    '******************************************************************************************************************/
    public UID02103AE Verify(UID02103AE _Entity)
    {
      // CLASS_CODE must not be null, because Trim is called on it before any check; the trimmed
      // value is written back, so " A1 " is stored as "A1".
      _Entity.CLASS_CODE = _Entity.CLASS_CODE.Trim();

      // Both checks always run, so an entity missing both the code and the name leaves with two
      // DataMiss entries.
      if (Dot.StreamObject.Util.IsNullOrEmpty(_Entity.CLASS_CODE))
      {
        _Entity.Exceptions.Add(
            new LogisticException("CLASS_CODE", "DataMiss" , ""));                // [必輸欄位檢核]
      }

      if (Dot.StreamObject.Util.IsNullOrEmpty(_Entity.CLASS_NAME01))
      {
        _Entity.Exceptions.Add(
            new LogisticException("CLASS_NAME01", "DataMiss" , ""));                // [必輸欄位檢核]
      }

      return _Entity;
    }

    /*******************************************************************************************************************
    '* 驗證多筆資料
    '* 傳入引數UID02103AEs Entitys，回傳 UID02103AEs Entitys
    '* 
    '******************************************************************************************************************/
    public List<UID02103AE> Verify(List<UID02103AE> _Entitys)
    {
      // Verify returns the instance it was given, so the new list holds the same objects, each
      // with its own Exceptions filled in.
      List<UID02103AE> _Out = new List<UID02103AE>();
      foreach (UID02103AE rs in _Entitys)
      {
        _Out.Add(Verify(rs));
      }
      return _Out;
    }
    #endregion  end of  ***資  料  驗  證 Verify		***

    #region   *** 預  設  值 ***
    /*******************************************************************************************************************
    '* 預  設  值
    '* 傳入引數UID02103AE Entity，回傳 UID02103AE Entity
    '* 
    '******************************************************************************************************************/
    public UID02103AE Default(UID02103AE _Entity)
    {
      // Each field is replaced by what getDefault returns, with the current value passed in
      // alongside the field name.
      _Entity.CLASS_CODE = objDefault.getDefault("CLASS_CODE", _Entity.CLASS_CODE);
      _Entity.CLASS_NAME01 = objDefault.getDefault("CLASS_NAME01", _Entity.CLASS_NAME01);
      
      return _Entity;
    }

    /*******************************************************************************************************************
    '* 多筆預設值
    '* 傳入引數UID02103AEs Entitys，回傳 UID02103AEs Entitys
    '* 
    '******************************************************************************************************************/
    public List<UID02103AE> Default(List<UID02103AE> _Entitys)
    {
      // As with the list form of Verify, the returned list holds the same entity objects in the
      // same order.
      List<UID02103AE> _Out = new List<UID02103AE>();
      foreach (UID02103AE rs in _Entitys)
      {
        _Out.Add(Default(rs));
      }
      return _Out;
    }
    #endregion   end of  *** 預  設  值 	 Default     	***

    #region   *** 搜      尋 ***
    /*******************************************************************************************************************
    '* 搜      尋
    '* 傳入引數UID02103AE Entity，回傳 UID02103AE Entity
    '* 
    '******************************************************************************************************************/
    public UID02103AE Search(XEventArgs objEventArgs, UID02103AE _Entity)
    {
      // Without ACCESS right, no query runs and the entity comes back with no Wxf assigned.
      if (_DocsPermission.AccessRight("UID02103A", ZZLOGON_ID , "ACCESS") == false)
      {
        _Entity.Exceptions.Add(
            new LogisticException("UID02103A", "NotAccessRight" , ""));           // [權限檢核] 無存取權限
        return _Entity;
      }
      
      ZZSQLStatement _ZZSQLStatement = new ZZSQLStatement();
             _ZZSQLStatement.Trans          = this.Trans;
             _ZZSQLStatement.UID_CODE       = "UID02103A";
             _ZZSQLStatement.ZZLiveBlock    = this.ZZLiveBlock;
             // The statement is limited to one more than Top, while QueryRows below gets Top
             // itself.
             _ZZSQLStatement.Restrict       = objEventArgs.Top + 1;
             _ZZSQLStatement.Process("QID02103A");
      ZZQLite _QLite = _ZZSQLStatement.oZZQLite;
      
      // Three pairs of filter entries, T1/V1 through T3/V3, are read from the event data; each
      // pair becomes one extra where clause.
      _QLite.AddXWhereClause("", objEventArgs.Data["T1"], objEventArgs.Data["V1"]);
      _QLite.AddXWhereClause("", objEventArgs.Data["T2"], objEventArgs.Data["V2"]);
      _QLite.AddXWhereClause("", objEventArgs.Data["T3"], objEventArgs.Data["V3"]);

      // Make has to follow all AddXWhereClause calls, because SQLStatement is read right after it
      // to run the query.
      _QLite.Make();
      
      QueryRows _QueryRows = new QueryRows(this.Trans);
                _QueryRows.CommandText          = _QLite.SQLStatement;
                _QueryRows.Top                  = objEventArgs.Top;
                _QueryRows.Open();

      Wxf _Wxf = new Wxf();
      // The grid's columns are declared from the query's attribute mappings between XDeclareStart
      // and XDeclareFinal, before any row is added.
      _Wxf.XDeclareStart();

      foreach (AttributeMapping _AttributeMapping in _QLite.AttributeMappings)
      {
        _Wxf.XDeclare(_AttributeMapping);
      }
      _Wxf.XDeclareFinal();

      ZZCOLUMN _ZZCOLUMN = new ZZCOLUMN();
      _ZZCOLUMN.Trans            = this.Trans;
      
      string _PK_DATA;
      object _VAL;
      int    _ColumnIndex;
      
      // Each result row becomes one grid row; MoveNext at the bottom of the loop moves toward EOF.
      while (!_QueryRows.EOF)
      {
        _PK_DATA = "";
        _Wxf.AddNew();
        _ColumnIndex = 0;
        foreach (AttributeMapping _AttributeMapping in _QLite.AttributeMappings) {
          // The index counts the mappings in order, so this relies on AttributeMappings listing
          // columns in the same order as the result set.
          _VAL      = _QueryRows[_ColumnIndex];
          _Wxf[_AttributeMapping.Name] = _VAL;
          
          // The column metadata is looked up again for every column of every row to learn whether
          // that column is part of the primary key.
          _ZZCOLUMN.getDefault(_AttributeMapping.TableName, _AttributeMapping.ColumnName);
          if (_ZZCOLUMN.PK_COLUMN_BIT == true)
          {
            if (_PK_DATA != "") 
            {
              _PK_DATA = _PK_DATA + "|";
            }
            // Each key column adds the Base64 of "name=value", and pieces are joined with "|"; for
            // key columns CLASS_CODE=A1 and SEQ=2 the result is Base64("CLASS_CODE=A1") + "|" +
            // Base64("SEQ=2").
            _PK_DATA = _PK_DATA + ZZGeneral.Base64Encoder(_AttributeMapping.ColumnName + "=" + _VAL);
          }
          _ColumnIndex = _ColumnIndex + 1;
        }

        // The combined key is set before Update so it is stored with the row opened by AddNew.
        _Wxf.PK_DATA = _PK_DATA;
        _Wxf.Update();
        _QueryRows.MoveNext();
      }
      _QueryRows.Close();
      
      _Entity.Wxf = _Wxf;

      return _Entity;
    }
    #endregion  end of  *** 搜     尋 ***

    #region   ***  查  詢  多  筆 ***
    /*******************************************************************************************************************
    '* 查  詢  多  筆
    '* 傳入引數UID02103AE Entity，回傳 UID02103AE Entity
    '* 
    '******************************************************************************************************************/
    public UID02103AE Retrieves(XEventArgs objEventArgs, UID02103AE _Entity)
    {
      // Without ACCESS right, the entity comes back with its fields untouched.
      if (_DocsPermission.AccessRight("UID02103A", ZZLOGON_ID , "ACCESS") == false)
      {
        _Entity.Exceptions.Add(
            new LogisticException("UID02103A", "NotAccessRight" , ""));           // [權限檢核] 無存取權限
        return _Entity;       
      }
      
      List<UID02103AE>  _Entities = new List<UID02103AE>();
      
      CriteriaRetrieve objRetrieveEntity = new CriteriaRetrieve(typeof(Ixlelin.Entity.CLASSTMEntity));
      objRetrieveEntity.Top = objEventArgs.Top;
      objCondition = objRetrieveEntity.NewCondition();
      
      // true means CLASS_CODE sorts ascending; every navigation mode below flips or keeps the
      // order based on this flag.
      bool _ASC = _Setting.getBoolean("ZZOrderByAsc", "YES");
      
      // Each mode picks a filter and an order such that the wanted row is the first one returned;
      // only _RS[0] is used after the retrieval.
      switch(objEventArgs.UDEF_CODE)
      {
        case "FIRST":     // [查詢第一筆]
          objRetrieveEntity.OrderBy("CLASS_CODE", _ASC);
          break;
        case "LAST":      // [查詢最後一筆]
          // LAST reverses the order, so with ascending codes A, B, C the first returned row is C.
          objRetrieveEntity.OrderBy("CLASS_CODE", !_ASC);
          break;
        case "NEXT":      // [查詢下一筆]
          // NEXT starts from P_DATA when it is not empty and from the entity's CLASS_CODE
          // otherwise.
          if (_Entity.P_DATA == "")
          {
            if (_ASC)
            {
              objCondition.GreaterThan("CLASS_CODE", _Entity.CLASS_CODE);
            }
            else
            {
              objCondition.LessThan("CLASS_CODE", _Entity.CLASS_CODE);
            }
          }
          else
          {
            if (_ASC)
            {
              objCondition.GreaterThan("CLASS_CODE", _Entity.P_DATA);
            }
            else
            {
              objCondition.LessThan("CLASS_CODE", _Entity.P_DATA);
            }
          }
          objRetrieveEntity.OrderBy("CLASS_CODE", _ASC);
          break;
        case "PREV":      // [查詢前一筆]
          // PREV filters to the codes before the current one and reverses the order so the nearest
          // one comes first: with ascending A, B, C, D and current C, the rows are B then A, and B
          // is taken.
          if (_ASC)
          {
            objCondition.LessThan("CLASS_CODE", _Entity.CLASS_CODE);
          }
          else
          {
            objCondition.GreaterThan("CLASS_CODE", _Entity.CLASS_CODE);
          }
          objRetrieveEntity.OrderBy("CLASS_CODE", !_ASC);
          break;
        case "CANCEL":
          objRetrieveEntity.OrderBy("CLASS_CODE", _ASC);
          break;
        case "LOOKUP":    // KEYIN的查詢
          Dot.StreamObject.ZZTrace.Debug(ZFILE_NAME, "...LOOKUP_COLUMN_NAME...[" + objEventArgs.Data["LOOKUP_COLUMN_NAME"]);
          Dot.StreamObject.ZZTrace.Debug(ZFILE_NAME, "...LOOKUP_DATA...[" + objEventArgs.Data["LOOKUP_DATA"]);
          string LOOKUP_COLUMN_NAME = objEventArgs.Data["LOOKUP_COLUMN_NAME"];
          string LOOKUP_DATA   = objEventArgs.Data["LOOKUP_DATA"];
          // The added ";" means the split always ends with an empty piece;
          // "CLASS_CODE;CLASS_NAME01" becomes three pieces, each passed to Expression together
          // with LOOKUP_DATA.
          LOOKUP_COLUMN_NAME += ";";
          string[]  ColumnNames = LOOKUP_COLUMN_NAME.Split(';');
          foreach (string ColumnName in ColumnNames) {
            // When the event data holds more than one entry, each column's expression goes into
            // its own condition made from objCondition.NewCondition instead of straight onto
            // objCondition.
            if (objEventArgs.Data.Count > 1)
            {
              Condition _MultiCondition;
              _MultiCondition = objCondition.NewCondition();
              _MultiCondition.Expression(ColumnName, LOOKUP_DATA);
            }
            else
            {
              objCondition.Expression(ColumnName, LOOKUP_DATA);
            }
          }
          objRetrieveEntity.OrderBy("CLASS_CODE", _ASC);
          break;
        case "ACTIVETAB":
          // An empty code adds no filter, so the whole table, sorted by CLASS_CODE, is searched
          // and its first row is returned.
          if (_Entity.CLASS_CODE != "")  objCondition.Equals("CLASS_CODE", _Entity.CLASS_CODE);
          objRetrieveEntity.OrderBy("CLASS_CODE", _ASC);
          break;
        default:
          if (_Entity.CLASS_CODE != "")  objCondition.Equals("CLASS_CODE", _Entity.CLASS_CODE);
          objRetrieveEntity.OrderBy("CLASS_CODE", _ASC);
          break;
      }

      // The data-permission criteria are added after the mode's own criteria, so they apply to
      // every navigation mode.
      _DataPermission.AccessCondition(objCondition);

      List<CLASSTMEntity> _RS = Trans.RetrieveEntitys<CLASSTMEntity>(objRetrieveEntity);
      ZZTrace.Debug(ZFILE_NAME, "...123456...[" + _RS.Count);

      // An empty result is mapped by mode: NEXT gives DataEOF, PREV gives DataBOF, FIRST or LAST
      // gives DataBlank, and LOOKUP and ACTIVETAB return the entity unchanged.
      if (_RS.Count == 0 && objEventArgs.UDEF_CODE == "NEXT")
      {
        _Entity.Exceptions.Add(
            new LogisticException("CLASS_CODE", "DataEOF", "DataEOF"));
        return _Entity;      
      }
      else if (_RS.Count == 0 && objEventArgs.UDEF_CODE == "PREV")
      {
        _Entity.Exceptions.Add(
            new LogisticException("CLASS_CODE", "DataBOF", "DataBOF"));
        return _Entity;      
      }
      else if (_RS.Count == 0 && (objEventArgs.UDEF_CODE == "FIRST" || objEventArgs.UDEF_CODE == "LAST"))
      {
        // [file 不存在]
          _Entity.Exceptions.Add(
              new LogisticException("CLASS_CODE", "DataBlank", "DataBlank"));
          return _Entity;      
      }   
      else if (_RS.Count == 0 && (objEventArgs.UDEF_CODE == "LOOKUP"))
      {
        // [file 不存在]
          return _Entity;
      }
      else if (_RS.Count == 0 && (objEventArgs.UDEF_CODE == "ACTIVETAB"))
      {
        // [file 不存在]
          return _Entity;
      }
      else if (_RS.Count == 0)
      {
        // For CANCEL, an empty table still marks the entity Verified; other modes with no rows
        // return it as it was.
        if (objEventArgs.UDEF_CODE == "CANCEL")
        {
          _Entity.DATA_STATUS_CODE = "Verified";
        }
        return _Entity;
      }

      // [加入 key 值]
      CLASSTMEntity   rs = _RS[0];
      Dot.StreamObject.ZZTrace.IXLELIN_DEBUG_LOG = true;
      // The first returned row's data, audit fields and security codes are copied onto the entity.
      _Entity.CLASS_CODE    = rs.CLASS_CODE   ;
      _Entity.CLASS_NAME01  = rs.CLASS_NAME01 ;

      _Entity.UZADD_DATE    = _Convert.ToDateTimeString(rs.ZADD_DATE);
      _Entity.UZADD_USER    = rs.ZADD_USER;
      _Entity.UZCHG_DATE    = _Convert.ToDateTimeString(rs.ZCHG_DATE);
      _Entity.UZCHG_USER    = rs.ZCHG_USER;
      _Entity.USECURITY_CODE1 = rs.ZSECURITY_CODE1;
      _Entity.USECURITY_CODE2 = rs.ZSECURITY_CODE2;
      _Entity.USECURITY_CODE3 = rs.ZSECURITY_CODE3;
      _Entity.USECURITY_CODE4 = rs.ZSECURITY_CODE4;
      _Entity.USECURITY_CODE5 = rs.ZSECURITY_CODE5;
      _Entity.USECURITY_CODE6 = rs.ZSECURITY_CODE6;
      _Entity.USECURITY_RIGHT = rs.ZSECURITY_RIGHT;
      _Entity.DATA_STATUS_CODE = "Verified";   //VS

      return _Entity;
    }
    #endregion  end of  ***  查  詢  多  筆 ***

    #region   *** 加  單  筆  新  增 ***
    /*******************************************************************************************************************
    '* 加  單  筆  新  增
    '* 傳入引數UID02103AE  Entity，回傳 UID02103AE  Entity
    '* 
    '******************************************************************************************************************/
    public UID02103AE AddNew(UID02103AE _Entity)
    {
      // Without ADDNEW right, nothing is verified or written.
      if (_DocsPermission.AccessRight("UID02103A", ZZLOGON_ID , "ADDNEW") == false)
      {
          _Entity.Exceptions.Add(
              new LogisticException("UID02103A", "NotAddnewRight" , ""));           // [權限檢核] 無新增權限
          return _Entity;       
      }

      // ATVT_CODE is set before Verify runs, so the entity passed to Verify already carries the
      // ADDNEW action.
      _Entity.ATVT_CODE     = "ADDNEW";

      // Any Verify error stops the insert before the database is touched.
      _Entity = Verify(_Entity);

      if (_Entity.Exceptions.Count > 0)
      {
        return _Entity;
      }
      
      CLASSTMEntity   rs  = new CLASSTMEntity();
      ZZHDKeyLib      _ZZHDKeyLib   = new ZZHDKeyLib();
      _ZZHDKeyLib.Trans     = Trans;
      
      // [找 key 值]
      rs.CLASS_CODE = _Entity.CLASS_CODE;
      // The lookup fills rs from the key; Verified true means a row with this CLASS_CODE already
      // exists, and the insert is refused with DataExist.
      Trans.RetrieveEntity(rs);

      if (rs.Verified)
      {
          _Entity.Exceptions.Add(
              new LogisticException("CLASS_CODE", "DataExist", _Entity.CLASS_CODE)); // [找到key 值]
          return _Entity;
      }

      // Only the add-side audit fields are set on a new row; ZCHG_DATE and ZCHG_USER are left as
      // rs holds them.
      rs.ZADD_DATE = DateTime.Now;
      rs.ZADD_USER = ZZLOGON_ID;

      _DataPermission.TABLE_NAME   = "CLASSTM";
      _DataPermission.DataAccessRight();
      // The six security codes and the right value come from the logon's data-access rights for
      // CLASSTM, computed just above.
      rs.ZSECURITY_CODE1   = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE1");
      rs.ZSECURITY_CODE2   = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE2");
      rs.ZSECURITY_CODE3   = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE3");
      rs.ZSECURITY_CODE4   = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE4");
      rs.ZSECURITY_CODE5   = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE5");
      rs.ZSECURITY_CODE6   = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE6");
      rs.ZSECURITY_RIGHT   = _DataPermission.ACCESS_AUTH.getInteger("SECURITY_RIGHT");
      // The stored audit and security values are echoed back onto the entity so the caller can
      // show them without running another query.
      _Entity.UZADD_DATE   = _Convert.ToDateTimeString(rs.ZADD_DATE);
      _Entity.UZADD_USER   = rs.ZADD_USER;
      _Entity.UZCHG_DATE   = _Convert.ToDateTimeString(rs.ZCHG_DATE);
      _Entity.UZCHG_USER   = rs.ZCHG_USER;
      _Entity.USECURITY_CODE1 = rs.ZSECURITY_CODE1;
      _Entity.USECURITY_CODE2 = rs.ZSECURITY_CODE2;
      _Entity.USECURITY_CODE3 = rs.ZSECURITY_CODE3;
      _Entity.USECURITY_CODE4 = rs.ZSECURITY_CODE4;
      _Entity.USECURITY_CODE5 = rs.ZSECURITY_CODE5;
      _Entity.USECURITY_CODE6 = rs.ZSECURITY_CODE6;
      _Entity.USECURITY_RIGHT = rs.ZSECURITY_RIGHT;
      
      rs.CLASS_CODE    = _Entity.CLASS_CODE   ;
      rs.CLASS_NAME01    = _Entity.CLASS_NAME01   ;

      // The row is saved only after all fields are set; DATA_STATUS_CODE is set to Verified once
      // SaveChanges returns.
      Trans.SaveChanges(rs);
      
      _Entity.DATA_STATUS_CODE = "Verified";    //VS
      return _Entity;
    }
    #endregion  end of  ***  加  單  筆  新  增 ***

    #region   *** 修  改  單  筆 ***
    /*******************************************************************************************************************
    '* 修  改  單筆
    '* 傳入引數UID02103AE  Entity，回傳 UID02103AE  Entity
    '* 
    '******************************************************************************************************************/
    public UID02103AE Update(UID02103AE _Entity)
    {
      // Without UPDATE right, nothing is verified or written.
      if (_DocsPermission.AccessRight("UID02103A", ZZLOGON_ID , "UPDATE") == false)
      {
        _Entity.Exceptions.Add(
            new LogisticException("UID02103A", "NotUpdateRight","")); 	          // [權限檢核] 無修改權限
        return _Entity;       
      }
      _Entity.ATVT_CODE = "UPDATE";
      
      // [必輸key值]
      if (_Entity.CLASS_CODE == "")
      {
        _Entity.Exceptions.Add(
          new LogisticException("CLASS_CODE", "DataMiss" , ""));			          // [必輸欄位檢核]
      }
      
      // Verify runs even after the empty-key check above and adds its own errors to the same list;
      // any error at all stops the update.
      _Entity = Verify(_Entity);
      
      if (_Entity.Exceptions.Count > 0)
      {
        return _Entity;
      }

      objRetrieveEntity = new CriteriaRetrieve(typeof(Ixlelin.Entity.CLASSTMEntity));
      objCondition = objRetrieveEntity.NewCondition();
      
      // [必輸查詢欄位]
      objCondition.Equals("CLASS_CODE", _Entity.CLASS_CODE);
      // The update-permission criteria are added to the key lookup, so the row is changed only
      // when the retrieval returns a verified entity under both the key and those criteria.
      _DataPermission.UpdateCondition(objCondition);
      
      EntityObject      _EntityObject = Trans.RetrieveEntity(objRetrieveEntity);

      if (_EntityObject != null)
      {
        CLASSTMEntity rs = (CLASSTMEntity)_EntityObject;
        
        // Only a verified row is changed; the name is the only data field that can differ, since
        // CLASS_CODE is written back with the key it was found by.
        if (rs.Verified)
        {
          rs.ZCHG_DATE = DateTime.Now;
          rs.ZCHG_USER = ZZLOGON_ID;
          
          rs.CLASS_CODE    = _Entity.CLASS_CODE   ;
          rs.CLASS_NAME01    = _Entity.CLASS_NAME01   ;
        }
        else
        {
          _Entity.Exceptions.Add(
              new LogisticException("CLASS_CODE", "DataNotFd","")); 	            // [不存在key值]
          _EntityObject = null;
          return _Entity;
        }
        
        // [update]
        Trans.SaveChanges(rs);
        
        // [加入 key 值]
        _Entity.UZADD_DATE    = _Convert.ToDateTimeString(rs.ZADD_DATE);
        // After SaveChanges, the audit and security fields are read back from the saved row so the
        // entity shows the new change date and user.
        _Entity.UZADD_USER    = rs.ZADD_USER;
        _Entity.UZCHG_DATE    = _Convert.ToDateTimeString(rs.ZCHG_DATE);
        _Entity.UZCHG_USER    = rs.ZCHG_USER;
        _Entity.USECURITY_CODE1 = rs.ZSECURITY_CODE1;
        _Entity.USECURITY_CODE2 = rs.ZSECURITY_CODE2;
        _Entity.USECURITY_CODE3 = rs.ZSECURITY_CODE3;
        _Entity.USECURITY_CODE4 = rs.ZSECURITY_CODE4;
        _Entity.USECURITY_CODE5 = rs.ZSECURITY_CODE5;
        _Entity.USECURITY_CODE6 = rs.ZSECURITY_CODE6;
        _Entity.USECURITY_RIGHT = rs.ZSECURITY_RIGHT;

        _Entity.DATA_STATUS_CODE = "Verified";  //VS
      }
      else
      {
        // A null retrieval gets the same DataNotFd result as an unverified one.
        _Entity.Exceptions.Add(
          new LogisticException("CLASS_CODE", "DataNotFd", ""));			          // [不存在key值]
      }

      return _Entity;
    }
    #endregion  end of  *** 修  改  單  筆 ***

    #region   *** 刪  除  單  筆 ***
    /*******************************************************************************************************************
    '* 刪  除  單  筆
    '* 傳入引數UID02103AE  Entity，回傳 UID02103AE  Entity
    '* 
    '******************************************************************************************************************/
    public UID02103AE Delete(UID02103AE _Entity)
    {
      // Without DELETE right, nothing is looked up or removed.
      if (_DocsPermission.AccessRight("UID02103A", ZZLOGON_ID , "DELETE") == false)
      {
        _Entity.Exceptions.Add(
          new LogisticException("UID02103A", "NotDeleteRight" , ""));               // [權限檢核] 無刪除權限
        return _Entity;
      }

      _Entity.ATVT_CODE = "DELETE";
      
      // [必輸key值]
      if (_Entity.CLASS_CODE == "")
      {
        // A missing key ends the call at once; Delete does not run Verify, so CLASS_NAME01 is not
        // checked.
        _Entity.Exceptions.Add(
          new LogisticException("CLASS_CODE", "DataMiss" , ""));			          // [必輸欄位檢核]
        return _Entity;
    }      
      objRetrieveEntity = new CriteriaRetrieve(typeof(Ixlelin.Entity.CLASSTMEntity));
      objCondition = objRetrieveEntity.NewCondition();
        
      // [必輸查詢欄位]
      objCondition.Equals("CLASS_CODE", _Entity.CLASS_CODE);
      // The delete-permission criteria are added to the key lookup, so only a row that the
      // retrieval returns as verified under both is deleted.
      _DataPermission.DeleteCondition(objCondition);
      
      EntityObject      _EntityObject = Trans.RetrieveEntity(objRetrieveEntity);

      if (_EntityObject != null)
      {
        // Only a verified entity is deleted; otherwise the result is DataNotFd, as when nothing is
        // returned.
        if (_EntityObject.Verified)
        {
          Trans.DeleteEntity(_EntityObject);
        }
        else
        {
          _Entity.Exceptions.Add(
              new LogisticException("CLASS_CODE", "DataNotFd", ""));              // [不存在key值]
          _EntityObject = null;
          return _Entity;
        }
      }
      else
      {
        _Entity.Exceptions.Add(
          new LogisticException("CLASS_CODE", "DataNotFd", ""));                  // [不存在key值]
      }

      return _Entity;
    }
    #endregion  end of  *** 刪  除  單  筆 ***
    
    /// <summary>
    /// Hook for custom events; it returns the entity unchanged and does no permission check.
    /// </summary>
    public UID02103AE UserDefine(XEventArgs objEventArgs, UID02103AE _Entity){
      return _Entity;
    }

    #endregion   end of *** Public Function ***
  }
}
