/*
 * Handles the page events of the CLASSTM code screen, between a view object that holds the entity
 * and page state and a model object that reads and writes data. OnInit copies the database name,
 * event arguments, view status and logon id from the view. Process then opens a writable
 * StreamContext, gives it to the model and calls base.Process() inside try/catch/finally. Each
 * handler passes the view's entity to the model, adopts the result only when it reports success,
 * and in every case copies the returned exceptions to the view.
 */
using System;
using System.Web;
using System.Web.UI;
using Dot.StreamObject;
using Ixlelin.Framework;
using Ixlelin.Framework.UI;
using Ixlelin.Framework.Util;
using Ixlelin.Framework.Business;


namespace Ixlelin.UserPanel
{
#region "UI Class"
	public class UID02103AUI : BaseAction
	{
		private const string ZFILE_NAME = "UID02103AC";
		private const string IXLELIN_EDITION = "MIN";
		private XEventArgs _XEventArgs = new XEventArgs();
		private UID02103AM _UID02103AM = new UID02103AM();
		private WebLookup objWebLookup = new WebLookup();
		private WebOption objWebOption = new WebOption();
		private WebCellsPanel oWebWxfPanel = new WebCellsPanel();
		private ZZCaptions _Captions = new ZZCaptions();
		private UID02103AV _UID02103AV = new UID02103AV();
		public UID02103AUI()
		{
		}
		public override void OnRetrieve(string cDefined_Code)
		{
			_XEventArgs.UDEF_CODE = cDefined_Code;
			UID02103AE oEntity = _UID02103AV.Entity;
			// LOOKUP picks the columns to search: the one named by ZZWebOption, all listed columns
			// for ZZLOOKUP_ANY_COLUMN, or CLASS_CODE when no option is set. The search text and
			// column choice are saved in ZZPanels so that the ACTIVETAB branch can restore them.
			if (cDefined_Code == "LOOKUP")
			{
				if (_UID02103AV.ZZWebOption != "")
				{
					if (_UID02103AV.ZZWebOption != "ZZLOOKUP_ANY_COLUMN")
					{
						_XEventArgs.Data["LOOKUP_DATA"] = _UID02103AV.ZZLookup;
						_XEventArgs.Data["LOOKUP_COLUMN_NAME"] = _UID02103AV.ZZWebOption;
						_UID02103AV.ZZPanels["UID02103A", "lookup"] = _UID02103AV.ZZLookup;
						_UID02103AV.ZZPanels["UID02103A", "column"] = _UID02103AV.ZZWebOption;
					}
					else
					{
						string oData_List;
						oData_List = "";
						// Builds ";CLASSTM.CLASS_CODE;CLASSTM.CLASS_NAME01", with a leading
						// semicolon. To widen the any-column search, add a line in the same
						// table.column form.
						oData_List = oData_List + ";" + "CLASSTM.CLASS_CODE";
						oData_List = oData_List + ";" + "CLASSTM.CLASS_NAME01";
						_XEventArgs.Data["LOOKUP_DATA"] = _UID02103AV.ZZLookup;
						_XEventArgs.Data["LOOKUP_COLUMN_NAME"] = oData_List;
						_UID02103AV.ZZPanels["UID02103A", "lookup"] = _UID02103AV.ZZLookup;
						_UID02103AV.ZZPanels["UID02103A", "column"] = "ZZLOOKUP_ANY_COLUMN";
					}
				}
				else
				{
					_XEventArgs.Data["LOOKUP_DATA"] = _UID02103AV.ZZLookup;
					_XEventArgs.Data["LOOKUP_COLUMN_NAME"] = "CLASS_CODE";
					_UID02103AV.ZZPanels["UID02103A", "lookup"] = _UID02103AV.ZZLookup;
					_UID02103AV.ZZPanels["UID02103A", "column"] = _UID02103AV.ZZWebOption;
				}
			}
			else if (cDefined_Code == "PICKUP")
			{
				// PICKUP reads the chosen row's key from ZZEventOpts, splitting pairs on '|' and
				// keys from values on '=', with base64 decoding on. Only CLASS_CODE is copied into
				// the entity before the retrieve.
				Spliter objSpliter = new Spliter(_UID02103AV.ZZEventOpts);
				objSpliter.Separator = '|';
				objSpliter.Separatorb = '=';
				objSpliter.DecodeBase64 = true;
                objSpliter.Split();
                oEntity.CLASS_CODE = objSpliter["CLASS_CODE"];
			}
			else if (cDefined_Code == "ACTIVETAB")
			{
				// Restores the saved lookup text, column, stage, view status and class code from
				// ZZPanels, so the retrieve below reloads the record for the saved code.
				_UID02103AV.ZZLookup = _UID02103AV.ZZPanels["UID02103A", "lookup"];
				_UID02103AV.ZZWebOption = _UID02103AV.ZZPanels["UID02103A", "column"];
				_UID02103AV.ZZEventStage = _UID02103AV.ZZPanels["UID02103A", "stage"];
				oWebWxfPanel.VIEW_STATUS = _UID02103AV.ZZPanels.getVContexts("UID02103A", "view_status");
                oEntity.CLASS_CODE = _UID02103AV.ZZPanels["UID02103A", "XCLASS_CODE"];
			}
			ZZTrace.Debug(ZFILE_NAME, "...123456...DATA_STATUS_CODE1 ");
			// Every branch ends here, including codes that match none of the above, such as NEXT.
			// The model gets the event args with UDEF_CODE set and the entity as changed above.
			UID02103AE retEntity = _UID02103AM.Retrieves(_XEventArgs, oEntity);
			ZZTrace.Debug(ZFILE_NAME, "...123456...DATA_STATUS_CODE2 " + retEntity.DATA_STATUS_CODE);
			foreach (LogisticException ex in retEntity.Exceptions)
			{
				ZZTrace.Debug(ZFILE_NAME, "...123456...Exceptions " + ex.Name + " - " + ex.Logistic + " - " + ex.Refx);
			}
			ZZTrace.Debug(ZFILE_NAME, "...123456...Count " + retEntity.Exceptions.Count);
			ZZTrace.Debug(ZFILE_NAME, retEntity.CLASS_CODE);
			// The view adopts the result only when it is "Verified"; otherwise the page keeps its
			// current entity, but the exceptions are still passed on.
			if (cDefined_Code == "LOOKUP")
			{
				if (retEntity.DATA_STATUS_CODE == "Verified")
				{
					_UID02103AV.Entity = retEntity;
					_UID02103AV.ZZVIEW_STATUS_CODE = _UID02103AV.ZZEventStatus;
					_UID02103AV.ZZVIEW_STAGEU_CODE = _UID02103AV.ZZEventStage;
				}
			}
			else
			{
				if (retEntity.DATA_STATUS_CODE == "Verified")
				{
					_UID02103AV.Entity = retEntity;
					_UID02103AV.ZZVIEW_STATUS_CODE = _UID02103AV.ZZEventStatus;
					_UID02103AV.ZZVIEW_STAGEU_CODE = _UID02103AV.ZZEventStage;
				}
			}
			_UID02103AV.Exceptions = retEntity.Exceptions;
		}
		public override void OnDefault()
		{
			UID02103AE retEntity = _UID02103AM.Default(_UID02103AV.Entity);
			// When there is any exception nothing is committed and the view keeps its entity. The
			// finally block in Process closes the transaction either way.
			if (retEntity.Exceptions.Count == 0)
			{
				Trans.Commit();
				_UID02103AV.Entity = retEntity;
				_UID02103AV.ZZVIEW_STATUS_CODE = _UID02103AV.ZZEventStatus;
				_UID02103AV.ZZVIEW_STAGEU_CODE = _UID02103AV.ZZEventStage;
			}
			_UID02103AV.Exceptions = retEntity.Exceptions;
		}
		public override void OnUpdate()
		{
			UID02103AE retEntity = _UID02103AM.Update(_UID02103AV.Entity);
			ZZTrace.Debug(ZFILE_NAME, "...123456...DATA_STATUS_CODE2 " + retEntity.DATA_STATUS_CODE);
			foreach (LogisticException ex in retEntity.Exceptions)
			{
				ZZTrace.Debug(ZFILE_NAME, "...123456...Exceptions " + ex.Name + " - " + ex.Logistic + " - " + ex.Refx);
			}
			ZZTrace.Debug(ZFILE_NAME, "...123456...Count " + retEntity.Exceptions.Count);
			if (retEntity.Exceptions.Count == 0)
			{
				Trans.Commit();
				_UID02103AV.Entity = retEntity;
				_UID02103AV.ZZVIEW_STATUS_CODE = _UID02103AV.ZZEventStatus;
				_UID02103AV.ZZVIEW_STAGEU_CODE = _UID02103AV.ZZEventStage;
			}
			_UID02103AV.Exceptions = retEntity.Exceptions;
		}
		public override void OnAddNew()
		{
			UID02103AE retEntity = _UID02103AM.AddNew(_UID02103AV.Entity);
			ZZTrace.Debug(ZFILE_NAME, "...123456...DATA_STATUS_CODE2 " + retEntity.DATA_STATUS_CODE);
			foreach (LogisticException ex in retEntity.Exceptions)
			{
				ZZTrace.Debug(ZFILE_NAME, "...123456...Exceptions " + ex.Name + " - " + ex.Logistic + " - " + ex.Refx);
			}
			ZZTrace.Debug(ZFILE_NAME, "...123456...Count " + retEntity.Exceptions.Count);
			if (retEntity.Exceptions.Count == 0)
			{
				Trans.Commit();
				_UID02103AV.Entity = retEntity;
				_UID02103AV.ZZVIEW_STATUS_CODE = _UID02103AV.ZZEventStatus;
				_UID02103AV.ZZVIEW_STAGEU_CODE = _UID02103AV.ZZEventStage;
			}
			_UID02103AV.Exceptions = retEntity.Exceptions;
		}
		public override void OnDelete()
		{
			UID02103AE retEntity = _UID02103AM.Delete(_UID02103AV.Entity);
			// After the delete is committed, OnRetrieve("NEXT") loads another record and sets the
			// view's exceptions. The assignment after this block then replaces them with the
			// delete's list. For example, if the delete returns none and the retrieve returns one,
			// the view ends with an empty list.
			if (retEntity.Exceptions.Count == 0)
			{
				Trans.Commit();
				OnRetrieve("NEXT");
				_UID02103AV.ZZVIEW_STATUS_CODE = _UID02103AV.ZZEventStatus;
				_UID02103AV.ZZVIEW_STAGEU_CODE = _UID02103AV.ZZEventStage;
			}
			_UID02103AV.Exceptions = retEntity.Exceptions;
		}
		public override void OnUserDef(string cAction_Code, string cDefined_Code)
		{
			_XEventArgs.UDEF_CODE = cDefined_Code;
			_XEventArgs.Events = cAction_Code;
			// Sends the current view status and this screen's sender code to the model. Unlike the
			// write handlers, this one never calls Trans.Commit.
			_XEventArgs.STATUS_CODE = _UID02103AV.ZZVIEW_STATUS_CODE;
			_XEventArgs.Sender = "UID02103A";
			UID02103AE retEntity = _UID02103AM.UserDefine(_XEventArgs, _UID02103AV.Entity);
			if (retEntity.Exceptions.Count == 0)
			{
				_UID02103AV.Entity = retEntity;
				_UID02103AV.ZZVIEW_STATUS_CODE = _UID02103AV.ZZEventStatus;
				_UID02103AV.ZZVIEW_STAGEU_CODE = _UID02103AV.ZZEventStage;
				ZZTrace.Debug(ZFILE_NAME, cAction_Code + "," + cDefined_Code);
			}
			_UID02103AV.Exceptions = retEntity.Exceptions;
		}
		public override void Process()
		{
			try
			{
				// The model must receive this context before Initialize and base.Process, since
				// the handlers' Trans.Commit calls depend on it.
				Trans = new StreamContext(DbName);
				Trans.Writeable = true;
				_UID02103AM.Trans = Trans;
				_UID02103AM.ZZLiveBlock = _UID02103AV.ZZLiveBlock;
				_UID02103AM.Initialize();
				base.Process();
				ZZTrace.Debug(ZFILE_NAME, "Process");
			}
			catch (LogisticException exLog)
			{
				_UID02103AV.Exceptions.Add(exLog);
				ZZTrace.Error(ZFILE_NAME, exLog);
				try
				{
					Trans.RollBack();
				}
				catch (Exception exDB)
				{
					ZZTrace.Error(ZFILE_NAME, exDB);
				}
			}
			catch (Exception exSYS)
			{
				ZZTrace.Error(ZFILE_NAME, exSYS);
				try
				{
					Trans.RollBack();
				}
				catch (Exception)
				{
				}
			}
			finally
			{
				// This always runs, after any commit or rollback. If the StreamContext constructor
				// throws, Trans may still be null, and there is nothing to close.
				if (Trans != null)
				{
					Trans.Close();
				}
				ZZTrace.Debug(ZFILE_NAME, "Finally");
			}
		}
		/// <summary>
		/// Process opens the StreamContext with the DbName copied here, so this must run first.
		/// </summary>
		public override void OnInit(HttpContext objHttpContext)
		{
			_UID02103AV.OnInit(objHttpContext);
			DbName = _UID02103AV.DbName;
			ZZEventArgs = _UID02103AV.ZZEventArgs;
			ZZVIEW_STATUS_CODE = _UID02103AV.ZZVIEW_STATUS_CODE;
			_UID02103AM.ZZLOGON_ID = _UID02103AV.ZZLOGON_ID;
			_UID02103AV.setValue();
		}
		public override void Render(HtmlTextWriter objTextWriter)
		{
            // Pulls values into the view before it is drawn.
            _UID02103AV.getValue();
			_UID02103AV.Render(objTextWriter);
		}
    }
#endregion
}
