/*
 * Holds an in-memory copy of the class code master rows loaded from SQLite and answers lookups
 * between class codes, large and middle category codes, their display names and list indexes.
 * Initialize must run first to fill and sort the list. SetCoreProductCode then picks the core
 * product that every instance lookup filters on. Large-category lists group rows by large code in
 * list order, and middle-category lists take the matching rows in order, so an index from one
 * method lines up with the codes and names of the others. The static helpers cut codes out of a
 * numeric class code and decide whether the stored master needs reloading.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SoltaRen.Consts;
using SoltaRen.Data;
using SoltaRen.Database;
using SoltaRen.Models;
using SoltaRen.Resx;

namespace SoltaRen.Utils
{
    /// <summary>
    /// 品目コードマスタデータ取得用管理クラス
    /// </summary>
    public class ClassCodeManager
    {
        /// <summary>
        /// Evaluates to false whatever BuildConfig.IsDebug holds, because of the trailing
        /// &amp;&amp; false.
        /// </summary>
        private static readonly bool IsDebugLog = BuildConfig.IsDebug && false;

        /// <summary>
        /// メインとなるクラス
        /// </summary>
        private static readonly ClassCodeManager Instance = new ClassCodeManager();

        /// <summary>
        /// Placeholder returned when a name lookup finds no category; ClassCodeToDisplayClassName
        /// relies on it when it strips doubled hyphens.
        /// </summary>
        private const string ClassNameNoExist = "-";

        /// <summary>
        /// 品目コードマスタバージョン
        /// </summary>
        public const string CurrentClassMasterVersion = "1.0.0";

        /// <summary>
        /// 選択されたコア品名コード
        /// </summary>
        private string CoreProductCd { get; set; }

        /// <summary>
        /// 品目マスタリスト
        /// </summary>
        private readonly List<MasterRemanParts> _remanPartMasterList = new List<MasterRemanParts>();

        /// <summary>
        /// 大分類名
        /// </summary>
        private readonly List<string> _large = new List<string>();

        /// <summary>
        /// 中分類名
        /// </summary>
        private readonly List<string> _middle = new List<string>();

        /// <summary>
        /// 一時的な品目コードマスタ情報
        /// </summary>
        private readonly HashSet<MasterRemanParts> _temporaryMasterSet = new HashSet<MasterRemanParts>();

        /// <summary>
        /// Private so that the static Instance is the only object, and the loaded list and selected
        /// core product are shared by every caller of GetInstance.
        /// </summary>
        private ClassCodeManager()
        {
        }

        /// <summary>
        /// インスタンス取得処理
        /// </summary>
        /// <returns></returns>
        public static ClassCodeManager GetInstance()
        {
            return Instance;
        }

        /// <summary>
        /// 初期化処理
        /// </summary>
        /// <returns></returns>
        public async Task Initialize()
        {
            // The SQLite manager is fetched on the calling thread, while the query and the list
            // rebuild run on the thread pool; the returned task completes once the list is filled.
            var sql = SQLiteManager.GetInstance();
            await Task.Run(() =>
            {
                // Clearing first lets Initialize be called again to reload without duplicating
                // rows.
                _remanPartMasterList.Clear();
                // Rows are ordered by numeric large code, then numeric middle code, with an empty
                // code sorting last as 9999; for example large codes "010", "002" and "" order as
                // 2, 10, 9999. This order fixes the positions every index-based method uses. A
                // non-empty code that is not an integer makes int.Parse throw, which faults the
                // task and leaves the list empty.
                var list = sql.GetRemanClassMasterAll()
                    .OrderBy(x => !string.IsNullOrEmpty(x.LargeClassCd) ? int.Parse(x.LargeClassCd) : 9999)
                    .ThenBy(x => !string.IsNullOrEmpty(x.MiddleClassCd) ? int.Parse(x.MiddleClassCd) : 9999).ToList();
                _remanPartMasterList.AddRange(list);
            });
        }

        /// <summary>
        /// リセット処理
        /// </summary>
        public void Reset()
        {
            // Only the core product selection is cleared and the loaded list stays, so lookups
            // after Reset match rows whose core product code is an empty string.
            CoreProductCd = string.Empty;
        }

        /// <summary>
        /// コア品名コードのセット
        /// </summary>
        /// <param name="coreProductCode"></param>
        public void SetCoreProductCode(string coreProductCode)
        {
            Reset();

            CoreProductCd = coreProductCode;
        }

        /// <summary>
        /// 大分類のアイテムが選択できるか
        /// </summary>
        /// <param name="largeCode"></param>
        /// <returns></returns>
        public bool CanSelectLargeItem(string largeCode)
        {
            // Any non-empty code counts as selectable; the master list is not consulted.
            return !string.IsNullOrEmpty(largeCode);
        }

        /// <summary>
        /// 中分類のアイテムが選択できるか
        /// </summary>
        /// <param name="largeCode"></param>
        /// <returns></returns>
        public bool CanSelectMiddleItem(string largeCode)
        {
            var core = CoreProductCd;
            var middle = _remanPartMasterList
                .Where(x => string.Equals(x.CoreProductCd, core) && string.Equals(x.LargeClassCd, largeCode))
                .ToArray();

            // True only when the large code has two or more rows for the current core product and
            // the first of them has a middle code; with exactly one row the result is false even
            // if that row has a middle code, and the short-circuit keeps middle[0] from being read
            // on an empty array.
            var can = middle.Length > 1;
            return can && !string.IsNullOrEmpty(middle[0].MiddleClassCd);
        }

        /// <summary>
        /// 大分類のアイテムを取得
        /// </summary>
        /// <returns></returns>
        public string[] GetLargeItems()
        {
            var core = CoreProductCd;
            // GroupBy keeps groups in the order each large code first appears in the sorted list,
            // so position N here is the same category as IndexToLargeCode(N) and
            // IndexToLargeName(N).
            var items = _remanPartMasterList
                .Where(x => string.Equals(x.CoreProductCd, core))
                .GroupBy(x => x.LargeClassCd)
                .Select(x => x.FirstOrDefault().LargeClassNm);

            // _large is refilled on every call and the caller receives a separate array copy of
            // it.
            _large.Clear();
            foreach (var item in items)
            {
                _large.Add(item);
            }

            return _large.ToArray();
        }

        /// <summary>
        /// 中分類のアイテムを取得
        /// </summary>
        /// <param name="largeCode"></param>
        /// <returns></returns>
        public string[] GetMiddleItems(string largeCode)
        {
            var core = CoreProductCd;
            // One entry per matching row, not grouped, so a large code with three rows yields
            // three middle names in middle-code order, matching the positions used by
            // IndexToMiddleCode and IndexToMiddleName.
            var items = _remanPartMasterList
                .Where(x => string.Equals(x.CoreProductCd, core) && string.Equals(x.LargeClassCd, largeCode))
                .Select(x => x.MiddleClassNm);

            _middle.Clear();
            foreach (var item in items)
            {
                _middle.Add(item);
            }

            return _middle.ToArray();
        }

        /// <summary>
        /// クラス品目を取得
        /// </summary>
        /// <param name="largeCode"></param>
        /// <param name="middleCode"></param>
        /// <returns></returns>
        public string GetClassCode(string largeCode, string middleCode)
        {
            var core = CoreProductCd;
            // If more than one row matches all three codes, the first in sorted order supplies the
            // serial.
            var item = _remanPartMasterList
                .Where(x => string.Equals(x.CoreProductCd, core) &&
                            string.Equals(x.LargeClassCd, largeCode) &&
                            string.Equals(x.MiddleClassCd, middleCode))
                .FirstOrDefault();

            // Returns an empty string when no row matches the core product, large and middle codes,
            // since FirstOrDefault yields null.
            return item?.ClassSerial ?? string.Empty;
        }

        /// <summary>
        /// インデックスから大分類を取得
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public string IndexToLargeCode(int index)
        {
            var core = CoreProductCd;
            // Same grouped order as GetLargeItems, but yielding codes instead of names.
            var lis = _remanPartMasterList
                .Where(x => string.Equals(x.CoreProductCd, core))
                .GroupBy(x => x.LargeClassCd)
                .Select(x => x.FirstOrDefault().LargeClassCd)
                .ToArray();

            // An index outside the list, including an empty list, returns an empty code.
            if (index < 0 || index >= lis.Length)
            {
                return string.Empty;
            }

            return lis[index];
        }

        /// <summary>
        /// インデックスから中分類を取得
        /// </summary>
        /// <param name="largeCode"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        public string IndexToMiddleCode(string largeCode, int index)
        {
            var core = CoreProductCd;
            var lis = _remanPartMasterList
                .Where(x => string.Equals(x.CoreProductCd, core) && string.Equals(x.LargeClassCd, largeCode))
                .Select(x => x.MiddleClassCd)
                .ToArray();

            // An index past the end returns an empty code; with no matching rows every
            // non-negative index does.
            if (lis.Length > index)
            {
                return lis[index];
            }

            return string.Empty;
        }

        /// <summary>
        /// インデックスからクラス品目を取得
        /// </summary>
        /// <param name="largeIndex"></param>
        /// <param name="middleIndex"></param>
        /// <returns></returns>
        public string IndexToClassCode(int largeIndex, int middleIndex)
        {
            // An out-of-range large index gives an empty large code, so GetClassCode can then
            // match only rows whose large and middle codes are empty strings, and otherwise
            // returns an empty string.
            var largeCode = IndexToLargeCode(largeIndex);
            var middleCode = IndexToMiddleCode(largeCode, middleIndex);
            return GetClassCode(largeCode, middleCode);
        }

        /// <summary>
        /// インデックスから大分類名を取得
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public string IndexToLargeName(int index)
        {
            var core = CoreProductCd;
            var lis = _remanPartMasterList
                .Where(x => string.Equals(x.CoreProductCd, core))
                .GroupBy(x => x.LargeClassCd)
                .Select(x => x.FirstOrDefault().LargeClassNm)
                .ToArray();

            // An index past the end returns the "-" placeholder rather than an empty string,
            // unlike IndexToLargeCode.
            if (lis.Length > index)
            {
                return lis[index];
            }

            return ClassNameNoExist;
        }

        /// <summary>
        /// インデックスから中分類名を取得
        /// </summary>
        /// <param name="largeCode"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        public string IndexToMiddleName(string largeCode, int index)
        {
            var core = CoreProductCd;
            var lis = _remanPartMasterList
                .Where(x => string.Equals(x.CoreProductCd, core) && string.Equals(x.LargeClassCd, largeCode))
                .Select(x => x.MiddleClassNm)
                .ToArray();

            // Past the end, the "-" placeholder is returned, as in IndexToLargeName.
            if (lis.Length > index)
            {
                return lis[index];
            }

            return ClassNameNoExist;
        }

        /// <summary>
        /// クラス品目から大分類のインデックスを取得
        /// </summary>
        /// <param name="classCode"></param>
        /// <returns></returns>
        public int ClassCodeToLargeIndex(string classCode)
        {
            // The large code is cut from the class code's digits and then located among the
            // grouped large codes of the current core product.
            var code = ClassCodeToLargeCode(classCode);
            if (string.IsNullOrEmpty(code))
            {
                return 0;
            }

            var coreProductCode = CoreProductCd;
            var elements = _remanPartMasterList
                .Where(x => string.Equals(x.CoreProductCd, coreProductCode))
                .GroupBy(x => x.LargeClassCd)
                .Select(x => x.FirstOrDefault().LargeClassCd);

            // IndexOf also returns 0 when the code is not in the list, so callers get the first
            // entry's position for an unknown code as well as for an unusable one.
            return IndexOf(elements, code);
        }

        /// <summary>
        /// クラス品目から中分類のインデックスを取得
        /// </summary>
        /// <param name="classCode"></param>
        /// <returns></returns>
        public int ClassCodeToMiddleIndex(string classCode)
        {
            var largeCode = ClassCodeToLargeCode(classCode);
            if (string.IsNullOrEmpty(largeCode))
            {
                return 0;
            }

            // The middle code comes from the same class code, and its position is counted among
            // the rows of that large code, as in GetMiddleItems.
            var code = ClassCodeToMiddleCode(classCode);
            if (string.IsNullOrEmpty(code))
            {
                return 0;
            }

            var coreProductCode = CoreProductCd;
            var elements = _remanPartMasterList
                .Where(x => string.Equals(x.CoreProductCd, coreProductCode) && string.Equals(x.LargeClassCd, largeCode))
                .Select(x => x.MiddleClassCd);

            return IndexOf(elements, code);
        }

        /// <summary>
        /// クラス品目から大分類のアイテム名を取得
        /// </summary>
        /// <param name="classCode"></param>
        /// <returns></returns>
        public string ClassCodeToLargeName(string classCode)
        {
            var coreProductCode = CoreProductCd;
            var code = ClassCodeToLargeCode(classCode);
            if (string.IsNullOrEmpty(code))
            {
                return ClassNameNoExist;
            }

            // Yields null, not the placeholder, when the code parses but no row for the current
            // core product has that large code.
            return _remanPartMasterList
                .Where(x => string.Equals(x.CoreProductCd, coreProductCode)
                            && string.Equals(x.LargeClassCd, code))
                .Select(x => x.LargeClassNm)
                .FirstOrDefault();
        }

        /// <summary>
        /// クラス品目から中分類のアイテム名を取得
        /// </summary>
        /// <param name="classCode"></param>
        /// <returns></returns>
        public string ClassCodeToMiddleName(string classCode)
        {
            // Both helpers apply the same empty and numeric checks, so an unusable class code
            // empties both codes and the placeholder is returned.
            var largeCode = ClassCodeToLargeCode(classCode);
            var middleCode = ClassCodeToMiddleCode(classCode);
            if (string.IsNullOrEmpty(middleCode))
            {
                return ClassNameNoExist;
            }

            var coreProductCode = CoreProductCd;
            // Null when no row matches all three codes; ClassCodeToDisplayClassName then shows the
            // large name alone.
            return _remanPartMasterList
                .Where(x => string.Equals(x.CoreProductCd, coreProductCode)
                            && string.Equals(x.LargeClassCd, largeCode)
                            && string.Equals(x.MiddleClassCd, middleCode))
                .Select(x => x.MiddleClassNm)
                .FirstOrDefault();
        }

        /// <summary>
        /// クラス名の変換
        /// </summary>
        /// <param name="classCode"></param>
        /// <returns></returns>
        public string ClassCodeToDisplayClassName(string classCode)
        {
            var large = ClassCodeToLargeName(classCode);
            var middle = ClassCodeToMiddleName(classCode);
            if (!string.IsNullOrEmpty(middle))
            {
                // With names "Pump" and the placeholder "-", the join gives "Pump--" and Replace
                // reduces it to "Pump"; with both placeholders "---" becomes "-".
                return (large + "-" + middle).Replace("--", "");
            }

            // Reached when the middle name is null or empty.
            return large;
        }

        /// <summary>
        /// 配列からターゲットの文字が何番目に入っているか手抜きな実装
        /// </summary>
        /// <param name="elements"></param>
        /// <param name="target"></param>
        /// <returns></returns>
        private static int IndexOf(IEnumerable<string> elements, string target)
        {
            if (elements == null)
            {
                return 0;
            }

            // Count and ElementAt may enumerate the LINQ query again on each step. A null sequence
            // or an absent target returns 0, the same value as a match at the first position.
            var count = elements.Count();
            for (var i = 0; i < count; i++)
            {
                if (string.Equals(elements.ElementAt(i), target))
                {
                    return i;
                }
            }

            return 0;
        }

        /// <summary>
        /// クラス品目から大分類コードを取得
        /// </summary>
        /// <param name="classCode"></param>
        /// <returns></returns>
        public static string ClassCodeToLargeCode(string classCode)
        {
            if (string.IsNullOrEmpty(classCode))
            {
                return string.Empty;
            }

            // int.TryParse rejects codes with letters or with too many digits to fit an int, and
            // both give an empty result.
            if (!int.TryParse(classCode, out _))
            {
                return string.Empty;
            }

            // Characters 2 to 4 form the large code, so "12345678" gives "345". A numeric code
            // shorter than five characters makes Substring throw ArgumentOutOfRangeException.
            return classCode.Substring(2, 3);
        }

        /// <summary>
        /// クラス品目から中分類コードを取得
        /// </summary>
        /// <param name="classCode"></param>
        /// <returns></returns>
        public static string ClassCodeToMiddleCode(string classCode)
        {
            if (string.IsNullOrEmpty(classCode))
            {
                return string.Empty;
            }

            if (!int.TryParse(classCode, out _))
            {
                return string.Empty;
            }

            // Characters 5 to 7 form the middle code, so "12345678" gives "678"; the code needs at
            // least eight characters.
            return classCode.Substring(5, 3);
        }

        /// <summary>
        /// クラスコードマスタを更新するかどうか
        /// </summary>
        /// <returns></returns>
        public static bool ShouldUpdateClassCodeMaster(string languageCode)
        {
            //仕向け地が切り替わっても更新

            var masterInfo = SQLiteManager.GetInstance().GetClassMasterInfo();
            if (masterInfo == null)
            {
                //存在しない
                return true;
            }

            if (!string.Equals(languageCode, masterInfo.LanguageCode))
            {
                //マスタ言語コードと表示用言語コードが違う場合は再ロード
                return true;
            }

            //各モデル名がアプリ内に持っているものより大きい数値が来たら更新型になる
            var localVersion = masterInfo.ApplicationVersion.Split('.');
            // Both versions are split on dots and compared part by part.
            var serverVersion = CurrentClassMasterVersion.Split('.');

            // For example, a stored "1.0" against "1.0.0" differs in part count and forces an
            // update.
            if (localVersion.Length != serverVersion.Length)
            {
                //桁数チェック
                return true;
            }

            for (var i = 0; i < localVersion.Length; i++)
            {
                var localVer = localVersion[i];
                var serverVer = serverVersion[i];
                // Parts are compared as strings with culture-sensitive string.Compare, not as
                // numbers. The loop returns true at the first stored part that sorts before its
                // counterpart, so a stored "0.9.0" against "1.0.0" stops at the first part. A part
                // that sorts after its counterpart does not end the loop.
                if (string.Compare(localVer, serverVer) < 0)
                {
                    return true;
                }
            }

            // Reached when no stored part sorts before the current one, such as an identical
            // "1.0.0".
            return false;
        }
    }
}
