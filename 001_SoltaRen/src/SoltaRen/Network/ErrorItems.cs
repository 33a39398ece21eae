namespace SoltaRen.Network
{ 
    /// <summary>
    /// 不足項目名を定数化したクラスです。<br />
    /// </summary>
    public sealed class ErrorItems
    {
        #region Declaration
        /// <summary>型式・機番・PIN/VIN番号</summary>
        public const string NoModelSerialNoPinVin = "Model,SerialNo,Pinvin";
        /// <summary>ﾚﾎﾟｰﾄ№,ﾚﾎﾟｰﾄﾀｲﾌﾟ,工場管理No</summary>
        public const string NoReportNoReportTypeFactoryManageNo = "ReportNo,ReportType,FactoryManageNo";
        /// <summary>取外日</summary>
        public const string NoRemovalPartsDt = "RemovalPartsDt";
        /// <summary>取付日</summary>
        public const string NoInstallPartsDt = "InstallPartsDt";
        /// <summary>ﾚﾎﾟｰﾄ№</summary>
        public const string NoReportNo = "ReportNo";
        /// <summary>装置ｺｰﾄﾞ</summary>
        public const string NoUnitCd = "UnitCd";
        /// <summary>取外日,取付け日</summary>
        public const string NoRemovalPartsDtInstallPartsDt = "RemovalPartsDt, InstallPartsDt";
        /// <summary>型式,機番,装置ｺｰﾄﾞ</summary>
        public const string NoModelSerialNoUnitCd = "Model,SerialNo,UnitCd";
        /// <summary>取付けp/No,取付けp/S/No</summary>
        public const string NoInstallPartsNoInstallPartsSerialNo = "InstallPartsNo,InstallPartsSerialNo";
        #endregion Declaration
    }
}
