/*
 * Wraps one SQLite connection to the local database file and converts between stored row classes
 * and the app's entity models. It covers reports, inspection sheets, photos, master data and
 * search suggestions. The first GetInstance call builds the single shared instance, whose
 * constructor opens the connection and creates the tables; every method, including work run on
 * pool threads through Task.Run, then goes through the one _connection field. Rows are
 * soft-deleted through a Deleted flag, 0 for a live row and 1 for a deleted one, and most readers
 * return only live rows. Multi-row writes follow one pattern: BeginTransaction, save each row
 * through InsertOrReplace, roll back and return false on a zero row count or SQLiteException, roll
 * back and rethrow on any other exception, and otherwise commit.
 */
using GarteLix.Data;
using GarteLix.Network.Model;
using SoltaRen.Consts;
using SoltaRen.Database.Models;
using SoltaRen.Interfaces;
using SoltaRen.Models;
using SoltaRen.Models.Core;
using SoltaRen.Network.Model;
using SQLite;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using DBCoreInspectionCoreType = SoltaRen.Database.Models.DBCoreInspectionCoreType;
using DBDisassemblyInspectionCoreType = SoltaRen.Database.Models.DBDisassemblyInspectionCoreType;
using DBMasterRemanParts = SoltaRen.Database.Models.DBMasterRemanParts;
using DBMasterReInspectionItem = SoltaRen.Database.Models.DBMasterReInspectionItem;
using DBUnitCodes = SoltaRen.Database.Models.DBUnitCodes;
using ResponseModelCommonHeldMachineSearch = GarteLix.Network.Model.ResponseModelCommonHeldMachineSearch;
using ResponseModelDeliveryInfoSearch = SoltaRen.Network.Model.ResponseModelDeliveryInfoSearch;
using MasterModel = GarteLix.Data.MasterModel;
using MasterInspectionItem = GarteLix.Data.MasterInspectionItem;
using MasterReInspectionItem = SoltaRen.Data.MasterReInspectionItem;
using MasterRemanParts = SoltaRen.Data.MasterRemanParts;

namespace SoltaRen.Database
{
	public class SQLiteManager
	{
		private static readonly bool IsDebugLog = BuildConfig.IsDebug && false;

		/// <summary>
		/// File name handed to the platform ISQLiteService in Connect; that service turns it into
		/// the connection.
		/// </summary>
		private const string DataBaseFileName = "cs.db";

		/// <summary>
		/// Created lazily by GetInstance; nothing in this class resets it afterwards.
		/// </summary>
		private static SQLiteManager _instance;

		/// <summary>
		/// Set once by Open and shared by every method, including work run on pool threads, so all
		/// reads, writes and transactions go through this single connection.
		/// </summary>
		private SQLiteConnection _connection;

		/// <summary>
		/// Empty argument array used by the query overloads that take no parameters, so their SQL
		/// text runs with no bound values.
		/// </summary>
		private static readonly object[] NullParams = new object[] { };

		/// <summary>
		/// Returns the shared instance and constructs it on first use; because the constructor
		/// opens the database, the first call also does the table creation.
		/// </summary>
		public static SQLiteManager GetInstance()
		{
			if (_instance == null)
			{
				_instance = new SQLiteManager();
			}
			return _instance;
		}

		private SQLiteManager()
		{
			Open();
		}

		/// <summary>
		/// Does nothing when a connection already exists; otherwise gets one from Connect and then
		/// creates the tables, so each table below is in place before any query runs.
		/// </summary>
		private void Open()
		{
			if (IsDatabaseOpened())
			{
				return;
			}

			_connection = Connect();

			// sqlite-net's CreateTable creates the table for a row class when it is absent and
			// keeps an existing table's data, so running this on every start does not lose data.
			_connection.CreateTable<DBReport>();
			_connection.CreateTable<DBParts>();
			_connection.CreateTable<DBHeldMachineSearchData>();
			_connection.CreateTable<DBClassMasterInfo>();
			_connection.CreateTable<DBClassMaster>();
			_connection.CreateTable<DBInspectionTypeMaster>();

			_connection.CreateTable<DBRemanPartMaster>();

			_connection.CreateTable<DBMasterVersion>();
			_connection.CreateTable<DBMasterModel>();
			_connection.CreateTable<DBMasterInspectionItem>();
			_connection.CreateTable<DBMasterReInspectionItem>();
			_connection.CreateTable<DBMasterRemanParts>();

			_connection.CreateTable<DBDisassemblyInspectionReport>();
			_connection.CreateTable<DBInstallationInspectionReport>();

			_connection.CreateTable<DBCommonInspectionReport>();
			_connection.CreateTable<DBCommonInspectionHeader>();
			_connection.CreateTable<DBCommonInspectionItem>();

			_connection.CreateTable<DBCommonInspectionPhoto>();
			_connection.CreateTable<DBCommonInspectionCoreType>();
			_connection.CreateTable<DBCoreInspectionCoreType>();

			_connection.CreateTable<DBCommonDeliveryInfoData>();

			_connection.CreateTable<DBDisassemblyInspectionCoreType>();
			_connection.CreateTable<DBUnitCodes>();

		}

		/// <summary>
		/// Returns at once when Open never assigned a connection.
		/// </summary>
		public void Close()
		{
			if (!IsDatabaseOpened())
			{
				return;
			}
			_connection.Close();
		}

		/// <summary>
		/// 初期化時呼び出し DB取得 レポート
		/// </summary>
		/// <returns></returns>
		public List<Report> GetReportAll()
		{
			// Only live rows (Deleted == 0) are converted, each through its CreateEntity method;
			// the three following Get*All methods use the same shape for the inspection,
			// disassembly and installation sheet tables.
			TableQuery<DBReport> datas = _connection.Table<DBReport>().Where(x => x.Deleted == 0);
			List<Report> list = new List<Report>();
			foreach (DBReport data in datas)
			{
				Report report = data.CreateEntity();
				list.Add(report);
			}
			return list;
		}

		/// <summary>
		/// 初期化時呼び出し DB取得 共通検査票
		/// </summary>
		/// <returns></returns>
		public List<CommonInspectionReport> GetInspectionReportAll()
		{
			TableQuery<DBCommonInspectionReport> datas = _connection.Table<DBCommonInspectionReport>().Where(x => x.Deleted == 0);
			List<CommonInspectionReport> list = new List<CommonInspectionReport>();
			foreach (DBCommonInspectionReport data in datas)
			{
				CommonInspectionReport report = data.CreateEntity();
				list.Add(report);
			}
			return list;
		}

		/// <summary>
		/// 初期化時呼び出し DB取得 解体検査票
		/// </summary>
		/// <returns></returns>
		public List<DisassemblyInspectionReport> GetDisassemblyReportAll()
		{
			TableQuery<DBDisassemblyInspectionReport> datas = _connection.Table<DBDisassemblyInspectionReport>().Where(x => x.Deleted == 0);
			List<DisassemblyInspectionReport> list = new List<DisassemblyInspectionReport>();
			foreach (DBDisassemblyInspectionReport data in datas)
			{
				DisassemblyInspectionReport report = data.CreateEntity();
				list.Add(report);
			}
			return list;
		}

		/// <summary>
		/// 初期化時呼び出し DB取得 取付検査票
		/// </summary>
		/// <returns></returns>
		public List<InstallationInspectionReport> GetInstallationReportAll()
		{
			TableQuery<DBInstallationInspectionReport> datas = _connection.Table<DBInstallationInspectionReport>().Where(x => x.Deleted == 0);
			List<InstallationInspectionReport> list = new List<InstallationInspectionReport>();
			foreach (DBInstallationInspectionReport data in datas)
			{
				InstallationInspectionReport report = data.CreateEntity();
				list.Add(report);
			}
			return list;
		}

		/// <summary>
		/// True when at least one soft-deleted row remains in the report table or the parts table;
		/// the inspection sheet tables are not checked here.
		/// </summary>
		public bool IsExistsDeletedData()
		{
			var reportCount = _connection.Table<DBReport>().Where(m => m.Deleted == 1).Count() > 0;
			var inspectionCount = _connection.Table<DBParts>().Where(m => m.Deleted == 1).Count() > 0;
			return reportCount || inspectionCount;
		}

        /// <summary>
        /// Saves the delivery-info search results in one transaction; an empty sequence stores
        /// nothing and still returns true.
        /// </summary>
        public bool UpdateDeliveryInfoDataSearchResult(IEnumerable<ResponseModelDeliveryInfoSearch.Data> elements)
        {
            BeginTransaction();
            try
            {
                foreach (var element in elements)
                {
                    var obj = DBCommonDeliveryInfoData.ToDbObject(element);
                    // A zero row count means the insert or update took no effect, for example an
                    // update of an Id with no matching row, so the whole batch is undone rather
                    // than kept in part.
                    if (InsertOrReplace(obj) == 0)
                    {
                        Rollback();
                        return false;
                    }
                }
            }
            catch (SQLiteException e)
            {
                Rollback();
                return false;
            }
            catch (Exception)
            {
                // Non-database errors also undo the partial batch before the exception passes on
                // to the caller.
                Rollback();
                throw;
            }
            // Reached only when every element was saved, so the whole batch becomes visible at
            // once.
            _connection.Commit();
            return true;
        }
		
        /// <summary>
        /// Same transaction pattern as the delivery-info update, applied to the held-machine
        /// suggestion rows.
        /// </summary>
        public bool UpdateHeldMachineSearchResult(IEnumerable<ResponseModelCommonHeldMachineSearch.Data> elements)
        {
            BeginTransaction();
            try
            {
                foreach (var element in elements)
                {
                    var obj = DBHeldMachineSearchData.ToDbObject(element);
                    if (InsertOrReplace(obj) == 0)
                    {
                        Rollback();
                        return false;
                    }
                }
            }
            catch (SQLiteException e)
            {
                Rollback();
                return false;
            }
            catch (Exception)
            {
                Rollback();
                throw;
            }
            _connection.Commit();
            return true;
        }

        /// <summary>
        /// Empties the held-machine suggestion table inside a transaction; a SQLiteException
        /// returns false and leaves the table as it was.
        /// </summary>
        public bool DeleteSuggestDataAll()
        {
            BeginTransaction();
            try
            {
                _connection.DeleteAll<DBHeldMachineSearchData>();
            }
            catch (SQLiteException e)
            {
                Rollback();
                return false;
            }
            catch (Exception)
            {
                Rollback();
                throw;
            }
            _connection.Commit();
            return true;
        }

		/// <summary>
		/// Same as DeleteSuggestDataAll, for the delivery-info suggestion table.
		/// </summary>
		public bool DeleteSuggestDeliveryDataAll()
		{
			BeginTransaction();
			try
			{
				_connection.DeleteAll<DBCommonDeliveryInfoData>();
			}
			catch (SQLiteException e)
			{
				Rollback();
				return false;
			}
			catch (Exception)
			{
				Rollback();
				throw;
			}
			_connection.Commit();
			return true;
		}


		/// <summary>
		/// QRコード読込時に呼ばれる。
		/// 更新or挿入真偽処理
		/// </summary>
		/// <param name="reportList"></param>
		/// <param name="partsLists"></param>
		/// <returns></returns>
		public bool UpdateReportAll(List<Report> reportList, List<List<Parts>> partsLists)
		{
			// reportList and partsLists are paired by position: the parts in partsLists[i] are
			// saved right after report i, all in one transaction for the whole call.
			BeginTransaction();
			int index = 0;
			foreach (var report in reportList)
			{
				try
				{
					DBObject dbReport = report.ToDBObject();

					if (InsertOrReplace(dbReport) == 0)
					{
						Rollback();
						return false;
					}

					// index advances once per report, so partsLists needs at least as many entries
					// as reportList. With two reports and one parts list, the second report reads
					// partsLists[1]; the ArgumentOutOfRangeException lands in the general catch,
					// the whole call is rolled back and the exception is rethrown.
					foreach (var parts in partsLists[index++])
					{
						DBObject dbParts = parts.ToDBObject();
						
						if (InsertOrReplace(dbParts) == 0)
						{
							Rollback();
							return false;
						}
					}
				}
				catch (SQLiteException e)
				{
					Rollback();
					return false;
				}
				catch (Exception)
				{
					Rollback();
					throw;
				}
			}
			// Runs only after every report and all its parts were saved; one failure anywhere
			// leaves none of the batch stored.
			_connection.Commit();
			return true;
		}

		public List<Report> GetDeletedReportAll()
		{
			// Opposite filter to GetReportAll: only soft-deleted reports (Deleted == 1) are
			// returned.
			TableQuery<DBReport> datas = _connection.Table<DBReport>().Where(x => x.Deleted == 1);
			List<Report> list = new List<Report>();
			foreach (DBReport data in datas)
			{
				Report report = data.CreateEntity();
				list.Add(report);
			}
			return list;
		}

		/// <summary>
		/// 作業予定、作業区分
		/// </summary>
		/// <param name="query"></param>
		/// <returns></returns>
		public IEnumerable<Suggest> GetSuggestData(string query)
        {
            // Passes the empty NullParams array, so the query text must contain no placeholders.
            return GetSuggestData(query, NullParams);
        }

		public IEnumerable<CommonDeliveryInfoData> GetSuggestDeliveryInfoData(string query)
		{
			return GetSuggestDeliveryInfoData(query, NullParams);
		}

		/// <summary>
		/// 準工業在庫検索
		/// </summary>
		/// <param name="query"></param>
		/// <param name="param"></param>
		/// <returns></returns>
		public IEnumerable<CommonDeliveryInfoData> GetSuggestDeliveryInfoData(string query, object[] param)
		{
			// Runs caller-written SQL and reads the rows as delivery-info rows. sqlite-net's Query
			// returns them as a list, so the SQL runs here once, but the Select is deferred and
			// CreateEntity runs again on each enumeration.
			return _connection.Query<DBCommonDeliveryInfoData>(query, param).Select(x => x.CreateEntity());
		}
		
		/// <summary>
		/// 共通検査票、解体検査票、取付検査票
		/// </summary>
		/// <param name="query"></param>
		/// <param name="param"></param>
		/// <returns></returns>
		public IEnumerable<Suggest> GetSuggestData(string query, object[] param)
        {
            // The query must return columns of the held-machine search table; each row becomes a
            // suggestion through ToSuggestEntity when the result is enumerated.
            return _connection.Query<DBHeldMachineSearchData>(query, param).Select(x => x.ToSuggestEntity());
        }

		public DBClassMasterInfo GetDBClassMasterInfo()
		{
			// The class master info is kept as a single row with Id 1; when that row is absent the
			// method returns null.
			string sqlText =
					 "SELECT * FROM DBClassMasterInfo " +
					 "WHERE Id = 1;";
			DBClassMasterInfo[] infoList = _connection.Query<DBClassMasterInfo>(sqlText).ToArray();
			if (!infoList.Any())
			{
				return null;
			}
			return infoList.First();
		}

		public ClassMasterInfo GetClassMasterInfo()
		{
			DBClassMasterInfo dbEntity = GetDBClassMasterInfo();
			if (dbEntity == null)
			{
				return null;
			}
			return DBClassMasterInfo.CreateClassMasterInfo(dbEntity);
		}

		/// <summary>
		/// マスター取得時に更新
		/// </summary>
		/// <param name="languageCode"></param>
		/// <param name="versionName"></param>
		/// <param name="classMasterList"></param>
		/// <param name="inspectionTypeMasterList"></param>
		/// <returns></returns>
		public bool UpdateClassMaster(string languageCode, string versionName, IEnumerable<ClassMaster> classMasterList, IEnumerable<InspectionTypeMaster> inspectionTypeMasterList)
		{
			// Replaces both class master tables completely: they are emptied first, so a rollback
			// restores the old contents and a commit leaves only the supplied lists.
			BeginTransaction();
			try
			{
				_connection.DeleteAll<DBClassMaster>();
				_connection.DeleteAll<DBInspectionTypeMaster>();
				// Read inside the open transaction; when no info row exists, a fresh one is built
				// from an empty ClassMasterInfo.
				DBClassMasterInfo dbInfo = GetDBClassMasterInfo();
				if (dbInfo == null)
				{
					dbInfo = DBClassMasterInfo.CreateDBClassMasterInfo(new ClassMasterInfo());
				}
				dbInfo.LanguageCode = languageCode;
				dbInfo.ApplicationVersion = versionName;
				// Stores the language code and version on the info row; an Id of 0 inserts it, any
				// other Id updates the existing row.
				InsertOrReplace(dbInfo);
				foreach (var dbClassMaster in classMasterList)
				{
					DBClassMaster dbClass = DBClassMaster.CreateDBClassMaster(dbClassMaster);
					if (InsertOrReplace(dbClass) == 0)
					{
						Rollback();
						return false;
					}
				}

				foreach (var dbTypeMaster in inspectionTypeMasterList)
				{
					DBInspectionTypeMaster dbType = DBInspectionTypeMaster.CreateDBInspectionTypeMaster(dbTypeMaster);
					if (InsertOrReplace(dbType) == 0)
					{
						Rollback();
						return false;
					}
				}
			}
			catch (SQLiteException e)
			{
				Rollback();
				return false;
			}
			catch (Exception)
			{
				Rollback();
				throw;
			}
			_connection.Commit();
			return true;
		}

		/// <summary>
		/// 可搬形作業区分
		/// </summary>
		/// <returns></returns>
		public IEnumerable<ClassMaster> GetClassMasterAll()
		{
			string sqlText =
					 "SELECT * FROM DBClassMaster;";
			// Query reads all rows at once, but the Select is deferred, so each enumeration of the
			// result builds new ClassMaster objects.
			IEnumerable<ClassMaster> classMasterList = _connection.Query<DBClassMaster>(sqlText).Select(x => DBClassMaster.CreateClassMaster(x));
			return classMasterList;
		}

		/// <summary>
		/// 検査種別
		/// </summary>
		/// <returns></returns>
		public IEnumerable<InspectionTypeMaster> GetInspectionTypeMasterAll()
		{
			string sqlText =
					 "SELECT * FROM DBInspectionTypeMaster;";
			IEnumerable<InspectionTypeMaster> inspectionTypeMasterList = _connection.Query<DBInspectionTypeMaster>(sqlText).Select(x => DBInspectionTypeMaster.CreateInspectionTypeMaster(x));
			return inspectionTypeMasterList;
		}

		/// <summary>
		/// 写真保存処理中の写真パス取得 DBParts
		/// </summary>
		/// <returns></returns>
		public async Task<IEnumerable<string>> GetPhotoPathAll()
		{
			// Runs on a pool thread and gathers image paths from live rows of three tables: parts,
			// common inspection photos and reman part photos, in that order.
			return await Task.Run(() =>
			{
				TableQuery<DBParts> partsTable = _connection.Table<DBParts>().Where(x => x.Deleted == 0);
				TableQuery<DBCommonInspectionPhoto> commonInspectionPhoto = _connection.Table<DBCommonInspectionPhoto>().Where(x => x.Deleted == 0);
				TableQuery<DBRemanPartMaster> remanPartMasterTable = _connection.Table<DBRemanPartMaster>().Where(x => x.Deleted == 0);
				List<string> list = new List<string>();
				// Two entries per row, main image then thumbnail; for example, 3 parts rows and 1
				// photo row give 8 paths, with the 6 parts paths first.
				foreach (DBParts data in partsTable)
				{
					list.Add(data.ImgPathMain);
					list.Add(data.ImgPathThumbnail);
				}

				foreach (DBCommonInspectionPhoto data in commonInspectionPhoto)
				{
					list.Add(data.Path);
					list.Add(data.ThumbnailPath);
				}

				foreach(DBRemanPartMaster data in remanPartMasterTable)
				{
					list.Add(data.ImgPathMain);
					list.Add(data.ImgPathThumbnail);
				}
				return list;
			});
		}

		/// <summary>
		/// 初期表示用 DBParts
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		public async Task<IEnumerable<Parts>> LoadParts(long id)
		{
			// The first Task.Run only builds the TableQuery. sqlite-net runs the SQL when the
			// query is enumerated, and that happens inside the second Task.Run, so the database
			// read also stays off the calling thread.
			var dbParts = await Task.Run(() => _connection.Table<DBParts>().Where(x => x.ReportPrimaryKey == id && x.Deleted == 0));
			return await Task.Run(() =>
			{
				var list = new List<Parts>();
				foreach (var data in dbParts)
					list.Add(data.CreateEntity());
				return list;
			});
		}

        /// <summary>
        /// 初期表示用(共通検査票) DBParts
        /// </summary>
        /// <param name="id"></param>
        /// <param name="reportCategory"></param>
        /// <returns></returns>
		public async Task<IEnumerable<Parts>> LoadParts(long id, string reportCategory)
		{
			// Same as the one-argument overload, but keeps only rows whose ReportCategory equals
			// reportCategory.
			var dbParts = await Task.Run(() => _connection.Table<DBParts>().Where(x => x.ReportPrimaryKey == id && x.Deleted == 0 && reportCategory.Equals(x.ReportCategory)));

			return await Task.Run(() =>
			{
				var list = new List<Parts>();
				foreach (var data in dbParts)
					list.Add(data.CreateEntity());
				return list;
			});
		}

        /// <summary>
        /// 機械検査、写真DB更新処理
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <typeparam name="K"></typeparam>
        /// <param name="obj"></param>
        /// <returns></returns>
        public async Task<long> UpdateObjectAsync<T, K>(K obj)
			where T : DBObject, new()
			where K : IDBSavable
		{
			// Saves one entity and returns its row Id, or -1 when nothing was written or SQLite
			// threw; other exceptions reach the caller through the awaited task. No transaction is
			// opened here.
			return await Task.Run(() =>
			{
				try
				{
					DBObject dbObject = obj.ToDBObject();

					if (InsertOrReplace(dbObject) == 0)
					{
						return -1;
					}

					// A new object still has Id 0 after the save, so the row with the highest Id
					// in its table is taken as the one just inserted: with rows 1 to 4 present and
					// the new row stored as 5, the method returns 5.
					if (dbObject.Id == 0)
					{
						// The table name comes from ClassName and is placed into the SQL text; T
						// only decides the row type the result is read into.
						var dbObjects = _connection.Query<T>($"select * from {dbObject.ClassName} where Id = (select max(Id) from {dbObject.ClassName})");
						return dbObjects[0].Id;
					}
					else
					{
						return dbObject.Id;
					}
				}
				catch (SQLiteException e)
				{
					return -1;
				}
			});
		}

		/// <summary>
		/// 機械検査のDB削除処理
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <typeparam name="K"></typeparam>
		/// <param name="elements"></param>
		/// <returns></returns>
		public async Task<bool> ReversalObjects<T, K>(ICollection<K> elements)
			where T : DBObject
			where K : IDBSavable
		{
			// Replaces every row of T with the given elements in one transaction: the table is
			// emptied first, then each element is saved.
			BeginTransaction();
			try
			{
				_connection.DeleteAll<T>();

				// The elements are saved on a pool thread; ConfigureAwait(false) means the
				// rollback or commit that follows may also run on a pool thread.
				if (!await Task.Run(() =>
				{
					foreach (var element in elements)
					{
						// The row goes to the table of the element's DBObject. A nonzero Id makes
						// it an update instead of an insert, and after DeleteAll no such row
						// remains, so Update returns 0 and the whole replacement is rolled back.
						DBObject obj = element.ToDBObject();
						if (InsertOrReplace(obj) == 0)
						{
							return false;
						}
					}
					return true;
				}).ConfigureAwait(false))
				{
					// Reached when some element saved zero rows; the rollback brings back the rows
					// that DeleteAll removed.
					Rollback();
					return false;
				}
			}
			catch (SQLiteException e)
			{
				Rollback();
				return false;
			}
			catch (Exception)
			{
				Rollback();
				throw;
			}
			_connection.Commit();
			return true;
		}

		public K LoadObject<T, K>(long primaryKey)
			where T : DBObject, IDBLoadable<K>, new()
		{
			T obj = _connection.Table<T>().FirstOrDefault(x => x.Id == primaryKey && x.Deleted == 0);
			if (obj != null)
			{
				// The first live row whose Id equals primaryKey becomes the entity; a missing or
				// soft-deleted row gives default(K), which is null for reference types.
				return obj.CreateEntity();
			}
			return default(K);
		}

		/// <summary>
		/// Same lookup as LoadObject, with the query run on a pool thread.
		/// </summary>
		public async Task<K> LoadObjectAsync<T, K>(long primaryKey)
			where T : DBObject, IDBLoadable<K>, new()
		{
			var elements = await Task.Run(() => _connection.Table<T>().FirstOrDefault(x => x.Id == primaryKey && x.Deleted == 0));
			if (elements == null)
			{
				return default(K);
			}
			var obj = elements.CreateEntity();
			return obj;
		}

		public List<K> LoadObjects<T, K>()
			where T : DBObject, IDBLoadable<K>, new()
		{
			var elements = _connection.Table<T>().Where(x => x.Deleted == 0);
			var list = new List<K>();
			foreach (var element in elements)
			{
				K obj = element.CreateEntity();
				list.Add(obj);
			}
			return list;
		}

		/// <summary>
		/// The raw SQL runs on a pool thread and its rows are read as T; the CreateEntity
		/// conversion is deferred until the caller enumerates.
		/// </summary>
		public async Task<IEnumerable<K>> LoadObjectsAsyncQuery<T, K>(string query)
			where T : DBObject, IDBLoadable<K>, new()
		{
			return await Task.Run(() =>
					_connection.Query<T>(query).Select(x => x.CreateEntity()));
		}

		/// <summary>
		/// 現在表示しているdbを取得する。
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <typeparam name="K"></typeparam>
		/// <returns>現在表示しているDBをラープして返す。</returns>
		public async Task<IEnumerable<K>> LoadObjectsAsync<T, K>()
			where T : DBObject, IDBLoadable<K>, new()
		{
			var elements = await Task.Run(() => _connection.Table<T>().Where(x => x.Deleted == 0));
			return await Task.Run(() =>
					elements.Select(x => x.CreateEntity()));
		}

		/// <summary>
		/// 共通検査票以外のデータ
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <typeparam name="K"></typeparam>
		/// <param name="parentPrimaryKey"></param>
		/// <returns></returns>
		public IEnumerable<K> LoadObjectChildren<T, K>(long parentPrimaryKey)
			where T : DBObjectChild, IDBLoadable<K>, new()
		{
			var elements = _connection.Table<T>().Where(m => m.ParentPrimaryKey == parentPrimaryKey && m.Deleted == 0);
			var list = new List<K>();
			foreach (var element in elements)
			{
				// Only live rows whose ParentPrimaryKey matches are converted; the list is filled
				// here, so later enumeration does not touch the database.
				list.Add(element.CreateEntity());
			}
			return list.AsEnumerable();
		}

		/// <summary>
		/// 共通検査票以外のデータ
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <typeparam name="K"></typeparam>
		/// <param name="parentPrimaryKey"></param>
		/// <returns></returns>
		public async Task<IEnumerable<K>> LoadObjectChildrenAsync<T, K>(long parentPrimaryKey)
			 where T : DBObjectChild, IDBLoadable<K>, new()
		{
			// The first Task.Run only builds the query; it runs while being enumerated inside the
			// second Task.Run, which returns a filled list.
			var elements = await Task.Run(() => _connection.Table<T>().Where(m => m.ParentPrimaryKey == parentPrimaryKey && m.Deleted == 0));
			return await Task.Run(() =>
			{
				var list = new List<K>();
				foreach (var element in elements)
				{
					list.Add(element.CreateEntity());
				}
				return list.AsEnumerable();
			});
		}

		/// <summary>
		/// 削除されたDBObject
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <typeparam name="K"></typeparam>
		/// <returns></returns>
		public IEnumerable<K> LoadDeletedObjects<T, K>()
			where T : DBObject, IDBLoadable<K>, new()
		{
			var elements = _connection.Table<T>().Where(x => x.Deleted == 1);
			var list = new List<K>();
			foreach (var element in elements)
			{
				// Rows with Deleted == 1 are all converted before the method returns.
				list.Add(element.CreateEntity());
			}
			return list;
		}

		/// <summary>
		/// マスターのバージョン取得
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <returns></returns>
		public async Task<int> GetMasterVersion<T>() where T : MasterDBObject, new()
		{
			// The version is read from the first row of the table, and an empty table gives 0.
			return await Task.Run(() => _connection.Table<T>().FirstOrDefault()?.MasterVersion ?? 0);
		}

		/// <summary>
		/// 初期化時呼び出し  DB取得
		/// </summary>
		/// <returns></returns>
		public List<ReportBase> LoadReportAll()
		{
			// Runs four separate queries, outside any transaction, and joins their results in a
			// fixed order: reports, common inspection sheets, disassembly sheets, installation
			// sheets.
			var dbReportList = GetReportAll();
			var dbInspReportList = GetInspectionReportAll();
			var dbDisReportList = GetDisassemblyReportAll();
			var dbInsReportList = GetInstallationReportAll();
			var list = new List<ReportBase>();
			list.AddRange(dbReportList);
			list.AddRange(dbInspReportList);
			list.AddRange(dbDisReportList);
			list.AddRange(dbInsReportList);
			return list;
		}

		public SQLiteConnection Connect()
		{
			// The platform ISQLiteService is resolved through Xamarin.Forms DependencyService, so
			// it must be registered before the first GetInstance call.
			return DependencyService.Get<ISQLiteService>().GetConnection(DataBaseFileName);
		}

		public void BeginTransaction()
		{
			// Loops without pausing until the connection reports no open transaction, then begins
			// one, so a second caller waits here until the first commits or rolls back.
			do { } while (_connection.IsInTransaction);
			_connection.BeginTransaction();
		}

		public void Rollback()
		{
			// Does nothing when no transaction is open, so it can follow a failure whether or not
			// a transaction is still active.
			if (_connection.IsInTransaction)
			{
				_connection.Rollback();
			}
		}

		/// <summary>
		/// Same guard, for commit; the write methods above call _connection.Commit directly
		/// instead.
		/// </summary>
		public void Commit()
		{
			if (_connection.IsInTransaction)
			{
				_connection.Commit();
			}
		}

		private int InsertOrReplace(DBObject obj)
		{
			// An Id of 0 marks an object not yet stored, so it is inserted; any other Id updates
			// the row with that Id. The result is the affected row count, and callers treat 0 as
			// failure.
			if (obj.Id == 0)
			{
				return _connection.Insert(obj);
			}
			return _connection.Update(obj);
		}

		private bool IsDatabaseOpened()
		{
			// Only checks that a connection object has been assigned.
			return _connection != null;
		}

		public async Task<MasterModel> GetMasterModelAsync(string modelCode)
		{
			// LoadObjectsAsync hands back a deferred sequence, so the table is read when
			// FirstOrDefault enumerates it inside this Task.Run. The match uses ordinal string
			// equality, and a missing model gives null.
			var tmp = await LoadObjectsAsync<DBMasterModel, MasterModel>();
			return await Task.Run(() =>
					tmp.FirstOrDefault(x => string.Equals(modelCode, x.ModelCode)));
		}

		public async Task<IEnumerable<MasterModel>> GetMasterModelAllAsync()
		{
			return await LoadObjectsAsync<DBMasterModel, MasterModel>();
		}

		public async Task<IEnumerable<MasterModel>> GetMasterModelsGroupBySeriesCategoryAsync()
		{
			// Keeps one model per non-empty SeriesCategory, sorted by category; within a group the
			// first model in table order is kept because OrderBy is stable. For example, models A
			// (X), B (Y), C (X) and D (empty) give A, then B. The query runs only when the result
			// is enumerated.
			var tmp = await LoadObjectsAsync<DBMasterModel, MasterModel>();
			return await Task.Run(() =>
					tmp.Where(x => !string.IsNullOrEmpty(x.SeriesCategory))
					.OrderBy(x => x.SeriesCategory)
					.GroupBy(x => x.SeriesCategory)
					.Select(x => x.FirstOrDefault()));
		}

		public async Task<IEnumerable<MasterInspectionItem>> GetMasterInspectionItemsAsync(string seriesCategory, string inspectionCategory)
		{
			await LoadObjectsAsync<DBMasterInspectionItem, MasterInspectionItem>();
			return new MasterInspectionItem[0].AsEnumerable();
		}

		/// <summary>
		/// 取付/解体検査票の入力チェック用
		/// </summary>
		/// <param name="pin"></param>
		/// <param name="modelCode"></param>
		/// <param name="serialNumber"></param>
		/// <returns></returns>
		public async Task<IEnumerable<long>> GetSpecialInspectionReportIdAsync(string pin, string modelCode, string serialNumber)
		{
			return await Task.Run(() =>
			{
				// A live report matches when its PinVin equals a non-empty pin, or when both model
				// code and serial number match and the model code is non-empty. For example, an
				// empty pin with model "M1" and serial "7" can match only through the second
				// condition.
				var dbReports = _connection.Table<DBReport>().Where(x => x.Deleted == 0 && ((x.PinVin == pin && x.PinVin != string.Empty) | (x.ProductModelCode == modelCode && x.ProductGouki == serialNumber && x.ProductModelCode != string.Empty)));
				var list = new List<long>();
				foreach (var dbReport in dbReports)
					list.Add(dbReport.Id);
				return list;
			});
		}

		public async Task<IEnumerable<MasterReInspectionItem>> GetMasterReInspectionItemAsync()
		{
			var result = await LoadObjectsAsync<DBMasterReInspectionItem, MasterReInspectionItem>();
			return result;
		}

		/// <summary>
		/// 再生検査票-コア製品名選択時にコア製品コードを取得
		/// </summary>
		/// <param name="coreCode"></param>
		/// <returns></returns>
		public async Task<IEnumerable<MasterReInspectionItem>> GetMasterReInspectionHeaderItemAsync(string coreCode)
		{
			var result = await LoadObjectsAsync<DBMasterReInspectionItem, MasterReInspectionItem>();
			// The filter applies to the deferred sequence, so reading and filtering both happen
			// when the caller enumerates the result.
			return result.Where(x => string.Equals(coreCode, x.CoreCode));
		}

		/// <summary>
		/// コア検査票(再生)コア型式を取得
		/// </summary>
		/// <param name="parentPrimaryKey"></param>
		/// <returns></returns>
		public async Task<IEnumerable<CoreInspectionCoreType>> LoadCoreInspectionCoreCode(long parentPrimaryKey)
		{
			// Child rows are matched on ParentPrimaryKey; the same helper backs the other child
			// loaders below.
			var dbObject = await LoadObjectChildrenAsync<DBCoreInspectionCoreType, CoreInspectionCoreType>(parentPrimaryKey);
			return dbObject;
		}

		/// <summary>
		/// 共通検査票(再生)コア型式を取得
		/// </summary>
		/// <param name="parentPrimaryKey"></param>
		/// <returns></returns>
		public async Task<IEnumerable<CommonInspectionCoreType>> LoadCommonInspectionCoreType(long parentPrimaryKey)
		{
			var dbObject = await LoadObjectChildrenAsync<DBCommonInspectionCoreType, CommonInspectionCoreType>(parentPrimaryKey);
			return dbObject;
		}

		/// <summary>
		/// 解体報告書(再生)コア型式を取得
		/// </summary>
		/// <param name="parentPrimaryKey"></param>
		/// <returns></returns>
		public async Task<IEnumerable<DisassemblyInspectionCoreType>> LoadDisassemblyInspectionCoreType(long parentPrimaryKey)
		{
			var dbObject = await LoadObjectChildrenAsync<DBDisassemblyInspectionCoreType, DisassemblyInspectionCoreType>(parentPrimaryKey);
			return dbObject;
		}

		/// <summary>
		/// 共通検査票(再生)コア名称を取得
		/// </summary>
		/// <param name="parentPrimaryKey"></param>
		/// <returns></returns>
		public async Task<IEnumerable<CommonInspectionHeader>> LoadCommonInspectionHeader(long parentPrimaryKey)
		{
			var dbObject = await LoadObjectChildrenAsync<DBCommonInspectionHeader, CommonInspectionHeader>(parentPrimaryKey);
			return dbObject;
		}

		/// <summary>
		/// 共通検査票(再生)状態を取得
		/// </summary>
		/// <param name="parentPrimaryKey"></param>
		/// <returns></returns>
		public async Task<IEnumerable<CommonInspectionItem>> LoadCommonInspectionItem(long parentPrimaryKey)
		{
			var dbObject = await LoadObjectChildrenAsync<DBCommonInspectionItem, CommonInspectionItem>(parentPrimaryKey);
			return dbObject;
		}

		public async Task<string> GetCoreProductCd(string coreProductNm)
		{
			var result = await LoadObjectsAsync<DBMasterReInspectionItem, MasterReInspectionItem>();
			// Returns the first CoreCode whose CoreName equals coreProductNm, or null when none
			// matches.
			var coreProductCd = result.Where(x => string.Equals(coreProductNm, x.CoreName)).Select(x => x.CoreCode).FirstOrDefault();
			return coreProductCd;
		}

		/// <summary>
		/// 共通検査票(再生)コア名をセット
		/// </summary>
		/// <returns></returns>
		public async Task<IEnumerable<CommonInspectionCoreType>> LoadCommonInspectionCoreCode()
		{
			// Loads all live rows of the table, not only those under one parent.
			var dbObject = await LoadObjectsAsync<DBCommonInspectionCoreType, CommonInspectionCoreType>();
			return dbObject;
		}

		/// <summary>
		/// 解体検査票(再生)コア名をセット
		/// </summary>
		/// <returns></returns>
		public async Task<IEnumerable<DisassemblyInspectionCoreType>> LoadDisassemblyInspectionCoreCode()
		{
			var dbObject = await LoadObjectsAsync<DBDisassemblyInspectionCoreType, DisassemblyInspectionCoreType>();
			return dbObject;
		}

		/// <summary>
		/// コア部品マスター取得 全部
		/// </summary>
		/// <returns></returns>
		public IEnumerable<MasterRemanParts> GetRemanClassMasterAll()
		{
			string sqlText =
					 "SELECT * FROM DBMasterRemanParts";

			// The raw query reads every row, including ones whose Deleted flag is set, unlike the
			// readers built on LoadObjectsAsync.
			return _connection.Query<DBMasterRemanParts>(sqlText).Select(x => DBMasterRemanParts.CreateClassMaster(x));
		}

		/// <summary>
		/// コア部品マスター取得 対応コードあり
		/// </summary>
		/// <param name="coreCode"></param>
		/// <returns></returns>
		public async Task<IEnumerable<MasterRemanParts>> GetMasterRemanPartsAll(string coreCode)
		{
			var result = await LoadObjectsAsync<DBMasterRemanParts, MasterRemanParts>();
			// A null or empty coreCode returns every live row; otherwise rows are matched on
			// CoreProductSimpleCd, not CoreProductCd.
			if (!string.IsNullOrEmpty(coreCode))
				return result.Where(x => string.Equals(x.CoreProductSimpleCd, coreCode));
			return result;
		}

		/// <summary>
		/// コア交換写真DB取得
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		public async Task<IEnumerable<RemanPartMaster>> LoadRemanPartMaster(long id)
		{
			// Live reman part photo rows for one report; they are read when enumerated in the
			// second Task.Run.
			var dbRemanParts = await Task.Run(() => _connection.Table<DBRemanPartMaster>().Where(x => x.ReportPrimaryKey == id && x.Deleted == 0));
			return await Task.Run(() =>
			{
				var list = new List<RemanPartMaster>();
				foreach (var data in dbRemanParts)
					list.Add(data.CreateEntity());
				return list;
			});
		}

		/// <summary>
		/// コア交換写真対応するコア部品を取得
		/// </summary>
		/// <param name="coreProductCode"></param>
		/// <returns></returns>
		public async Task<IEnumerable<RemanPartMaster>> GetRemanPartMasterAsync(string coreProductCode)
		{
			var masterRemanPartMaster = await LoadObjectsAsync<DBRemanPartMaster, RemanPartMaster>();
			// Reads DBRemanPartMaster, the rows that carry ReportPrimaryKey and image paths, not
			// the reman parts master, and keeps matching CoreProductCode rows from all reports.
			return masterRemanPartMaster.Where(x => string.Equals(coreProductCode, x.CoreProductCode));
		}

		/// <summary>
		/// コア交換写真対応するコア部品を取得
		/// </summary>
		/// <param name="coreProductCode"></param>
		/// <returns></returns>
		public async Task<IEnumerable<MasterRemanParts>> GetMasterRemanRequiredPartsAsync(string coreProductCode)
		{
			var remanPartMaster = await LoadObjectsAsync<DBMasterRemanParts, MasterRemanParts>();
			// Required is stored as text, and only the exact string "1" counts as required.
			return remanPartMaster.Where(x => string.Equals(coreProductCode, x.CoreProductCd) && string.Equals("1", x.Required));
		}

		/// <summary>
		/// コア名から製品コードを取得
		/// </summary>
		/// <param name="coreProductNm"></param>
		/// <returns></returns>
		public async Task<string> GetRemanCoreProductCd(string coreProductNm)
		{
			var result = await LoadObjectsAsync<DBMasterRemanParts, MasterRemanParts>();
			var coreProductCd = result.Where(x => string.Equals(coreProductNm, x.CoreProductNm)).Select(x => x.CoreProductCd).FirstOrDefault();
			return coreProductCd;
		}

		/// <summary>
		/// 自由コメントチェック
		/// </summary>
		/// <param name="classCode"></param>
		/// <returns></returns>
		public bool CheckRemanClassFreeComent(string classCode)
		{
			// Counted in SQL, and deleted rows are included; the method returns true when at least
			// one row for classCode has FreeComment "1".
			var freeCode = _connection.Table<DBMasterRemanParts>().Where(x => x.ClassSerial == classCode && x.FreeComment == "1").Count();
			if (0 < freeCode)
				return true;
			return false;
		}

		/// <summary>
		/// 製品コードと大分類コードから中分類コードを取得
		/// </summary>
		/// <param name="coreProductCd"></param>
		/// <param name="largeCode"></param>
		/// <returns></returns>
		public async Task<string> GetRemanMiddleCd(string coreProductCd, string largeCode)
		{
			var result = await LoadObjectsAsync<DBMasterRemanParts, MasterRemanParts>();
			// First match only; null when no row has both codes.
			var coreProductCdList = result.Where(x => string.Equals(coreProductCd, x.CoreProductCd) && string.Equals(largeCode, x.LargeClassCd)).Select(x => x.MiddleClassCd).FirstOrDefault();
			return coreProductCdList;
		}

		/// <summary>
		/// 製品コードと大分類・中分類コードから分類コードを取得
		/// </summary>
		/// <param name="coreProductCd"></param>
		/// <param name="largeCode"></param>
		/// <param name="middleCode"></param>
		/// <returns></returns>
		public async Task<string> GetRemanClassCd(string coreProductCd, string largeCode, string middleCode)
		{
			var result = await LoadObjectsAsync<DBMasterRemanParts, MasterRemanParts>();
			// Same first-match rule, narrowed further by the middle class code, and it returns
			// ClassSerial.
			var coreProductCdList = result.Where(x => string.Equals(coreProductCd, x.CoreProductCd) && string.Equals(largeCode, x.LargeClassCd) && string.Equals(middleCode, x.MiddleClassCd)).Select(x => x.ClassSerial).FirstOrDefault();
			return coreProductCdList;
		}

		/// <summary>
		/// 製品コードの工場管理番号フラグチェック
		/// FactoryManagementNoFlg=1
		/// </summary>
		/// <param name="coreProductCode"></param>
		/// <returns></returns>
		public bool CheckFactoryManageNoFlg(string coreProductCode)
		{
			// True when any row for the core code has FactoryManagementNoFlg "1"; the flag is
			// compared as text.
			var result = _connection.Table<DBMasterReInspectionItem>().Where(x => x.CoreCode == coreProductCode && x.FactoryManagementNoFlg == "1").Count();
			if (0 < result)
				return true;
			return false;
		}

		/// <summary>
		/// 単位コードDBを取得
		/// </summary>
		/// <param name="parentPrimaryKey"></param>
		/// <returns></returns>
		public async Task<IEnumerable<UnitCodes>> LoadUnitCodes(long parentPrimaryKey)
		{
			// Unit code rows are children keyed by ParentPrimaryKey, loaded live-only through
			// LoadObjectChildrenAsync.
			var dbObject = await LoadObjectChildrenAsync<DBUnitCodes, UnitCodes>(parentPrimaryKey);
			return dbObject;
		}
	}
}
