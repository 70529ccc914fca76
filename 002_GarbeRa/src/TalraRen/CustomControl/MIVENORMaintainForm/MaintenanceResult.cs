/*
 * Carries the outcome of a formula maintenance run. Each MaintenanceResult names the table and
 * field and holds the before formula and either the new formula or an error. MaintenanceSummary
 * holds the counts, the elapsed time and the list of those results. All setters are internal, so
 * only code in this assembly fills them in and callers just read them.
 */
using System;
using System.Collections.Generic;

namespace TalraRen.CustomControl.MIVENORMaintainForm
{
    /// <summary>
    /// 1 件分の処理結果（成功／失敗）。
    /// TableId / TableName / FieldName は変換対象の特定のために通知される。
    /// ErrorMessage が null なら成功、非 null なら失敗（実行エラー）。
    /// ConvertedCount は件数報告メッセージのときのみ 0 以上で、件数報告以外は -1。
    /// </summary>
    public sealed class MaintenanceResult
    {
        /// <summary>
        /// A new result has ConvertedCount at -1, so IsReported is false until a count of 0 or more
        /// is set.
        /// </summary>
        public int TableId { get; internal set; }
        public string TableName { get; internal set; }
        public string FieldName { get; internal set; }

        /// <summary>変換前の式。</summary>
        public string Before { get; internal set; }
        /// <summary>
        /// This flag is stored on its own and is not derived from ErrorMessage or NewFormula, so
        /// whoever builds a result must set it along with them.
        /// </summary>
        public bool Success { get; internal set; }

        /// <summary>変更後の式。成功時のみ有効。</summary>
        public string NewFormula { get; internal set; }

        /// <summary>失敗時のエラーメッセージ（成功時は null）。</summary>
        public string ErrorMessage { get; internal set; }

        /// <summary>件数報告メッセージのときのみ true（ConvertedCount &gt;= 0 で判定）。</summary>
        public bool IsReported => ConvertedCount >= 0;

        /// <summary>件数報告メッセージのときのみ非負（更新済み件数）。それ以外は -1。</summary>
        public int ConvertedCount { get; internal set; } = -1;
    }

    /// <summary>
    /// 処理結果の概要（統計）。経過時間を含む。
    /// </summary>
    public sealed class MaintenanceSummary
    {
        /// <summary>対象件数。</summary>
        public int Total { get; internal set; }

        /// <summary>処理した件数。</summary>
        public int Processed { get; internal set; }

        /// <summary>成功件数（変換を行い変更した件数）。</summary>
        public int Succeeded { get; internal set; }

        /// <summary>失敗件数（実行に失敗）。</summary>
        public int Failed { get; internal set; }

        /// <summary>変更なし件数。</summary>
        public int Unchanged { get; internal set; }

        /// <summary>処理が中断されたかどうか。</summary>
        public bool Cancelled { get; internal set; }

        /// <summary>処理開始から終了（または中断）までの経過時間。</summary>
        public TimeSpan Elapsed { get; internal set; }

        /// <summary>個別の処理結果。</summary>
        public IReadOnlyList<MaintenanceResult> Results { get; internal set; }
    }
}
