namespace SoltaRen.Resx {
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и т.д.
    /// </summary>
    // Этот класс создан автоматически с помощью StronglyTypedResourceBuilder
    // класса с помощью таких средств, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и затем перезапустите ResGen
    // с параметром /str или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class AppResources_ru {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal AppResources_ru() {
        }
        
        /// <summary>
        ///   Возвращает кэшированный экземпляр ResourceManager, использованный этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("SoltaRen.Resx.AppResources.ru", typeof(AppResources_ru).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Перезаписывает свойство CurrentUICulture текущего потока для всех
        ///   обращений к ресурсу с помощью этого класса ресурса со строгой типизацией.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отсоединение детали.
        /// </summary>
        internal static string Remanufacturing_Shot {
            get {
                return ResourceManager.GetString("Remanufacturing_Shot", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Условия обслуживания.
        /// </summary>
        internal static string TermsOfServicePage_Title {
            get {
                return ResourceManager.GetString("TermsOfServicePage_Title", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Характерные состояния, заслуживающие внимания.
        /// </summary>
        internal static string Common_PartsCondition_Attention {
            get {
                return ResourceManager.GetString("Common_PartsCondition_Attention", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Непроверенный.
        /// </summary>
        internal static string Common_Unaquired {
            get {
                return ResourceManager.GetString("Common_Unaquired", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Текст условий обслуживания.
        /// </summary>
        internal static string TermsOfService_Label_description {
            get {
                return ResourceManager.GetString("TermsOfService_Label_description", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Сохранить.
        /// </summary>
        internal static string Common_Save {
            get {
                return ResourceManager.GetString("Common_Save", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на выберите.
        /// </summary>
        internal static string Common_SortCondition_Placeholder {
            get {
                return ResourceManager.GetString("Common_SortCondition_Placeholder", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Хотите загрузить последние данные?.
        /// </summary>
        internal static string GarteLixShotRemanufacturingDialogMsg_AskLoginWithSuggestDataLoading {
            get {
                return ResourceManager.GetString("GarteLixShotRemanufacturingDialogMsg_AskLoginWithSuggestDataLoading", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Получать обновления автоматически.
        /// </summary>
        internal static string Setting_Label_automatic_update {
            get {
                return ResourceManager.GetString("Setting_Label_automatic_update", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Данные уже обновлены.
        /// </summary>
        internal static string GarteLixShotRemanufacturingDialogMsg_LoadSuggestDataResult {
            get {
                return ResourceManager.GetString("GarteLixShotRemanufacturingDialogMsg_LoadSuggestDataResult", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Прочитал(-а) и согласен(-сна).
        /// </summary>
        internal static string TermsOfService_CheckBox {
            get {
                return ResourceManager.GetString("TermsOfService_CheckBox", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Время обновления.
        /// </summary>
        internal static string Setting_Label_during_of_update {
            get {
                return ResourceManager.GetString("Setting_Label_during_of_update", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Настройки.
        /// </summary>
        internal static string Setting_Title {
            get {
                return ResourceManager.GetString("Setting_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Уже занесено {0}шт. Больше введите не могут. Сохранить?.
        /// </summary>
        internal static string GarteLixShotRemanufacturingDialogMsg_OverMaxPatsListSize {
            get {
                return ResourceManager.GetString("GarteLixShotRemanufacturingDialogMsg_OverMaxPatsListSize", resourceCulture);
            }
        }

        internal static string GarteLixShotRemanufacturingDialogMsg_AskSaveEditedPicture {
            get {
                return ResourceManager.GetString("GarteLixShotRemanufacturingDialogMsg_AskSaveEditedPicture", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Интервал времени обновления.
        /// </summary>
        internal static string Setting_Label_during_of_automatic_update {
            get {
                return ResourceManager.GetString("Setting_Label_during_of_automatic_update", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Тип проблемы.
        /// </summary>
        internal static string Common_ProblemType_Title {
            get {
                return ResourceManager.GetString("Common_ProblemType_Title", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Удалить.
        /// </summary>
        internal static string Common_Delete {
            get {
                return ResourceManager.GetString("Common_Delete", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на по убыванию.
        /// </summary>
        internal static string Common_SortCondition_CreateDate_Dec {
            get {
                return ResourceManager.GetString("Common_SortCondition_CreateDate_Dec", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на по возрастанию.
        /// </summary>
        internal static string Common_SortCondition_CreateDate_Inc {
            get {
                return ResourceManager.GetString("Common_SortCondition_CreateDate_Inc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Последнее обновление.
        /// </summary>
        internal static string Common_LastUpdateDate {
            get {
                return ResourceManager.GetString("Common_LastUpdateDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Еще раз искать.
        /// </summary>
        internal static string SearchByLocation_Button_re_search {
            get {
                return ResourceManager.GetString("SearchByLocation_Button_re_search", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на серийный номер оборудования (8 цифр) не введен..
        /// </summary>
        internal static string Common_EnterMachineSerialNo {
            get {
                return ResourceManager.GetString("Common_EnterMachineSerialNo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на серийный номер.
        /// </summary>
        internal static string Common_SerialNo {
            get {
                return ResourceManager.GetString("Common_SerialNo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на С информацией об обновлении.
        /// </summary>
        internal static string Setting_Label_inform_the_update_time {
            get {
                return ResourceManager.GetString("Setting_Label_inform_the_update_time", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Название клиента.
        /// </summary>
        internal static string Common_CustomerName {
            get {
                return ResourceManager.GetString("Common_CustomerName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Пожалуйста, введите код или ФИО клиента.
        /// </summary>
        internal static string ReportCreate_Placeholder_CustomerAdNumber {
            get {
                return ResourceManager.GetString("ReportCreate_Placeholder_CustomerAdNumber", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Номер клиента.
        /// </summary>
        internal static string ReportCreate_Label_CustomerAdNumber {
            get {
                return ResourceManager.GetString("ReportCreate_Label_CustomerAdNumber", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Код и имя клиента*.
        /// </summary>
        internal static string ReportCreate_Label_customer_code_and_name {
            get {
                return ResourceManager.GetString("ReportCreate_Label_customer_code_and_name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Language.
        /// </summary>
        internal static string Setting_Label_language {
            get {
                return ResourceManager.GetString("Setting_Label_language", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Заданный радиус расстояния.
        /// </summary>
        internal static string Setting_Label_target_radius_distance {
            get {
                return ResourceManager.GetString("Setting_Label_target_radius_distance", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Критерии поиска.
        /// </summary>
        internal static string Common_SearchResult {
            get {
                return ResourceManager.GetString("Common_SearchResult", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Поиск.
        /// </summary>
        internal static string SearchByMachineryInfomation_Button_Search {
            get {
                return ResourceManager.GetString("SearchByMachineryInfomation_Button_Search", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Выполнить.
        /// </summary>
        internal static string Common_Submit {
            get {
                return ResourceManager.GetString("Common_Submit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Поиск рядом со станком.
        /// </summary>
        internal static string SearchByLocation_Label_near_machine_search {
            get {
                return ResourceManager.GetString("SearchByLocation_Label_near_machine_search", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отображение.
        /// </summary>
        internal static string Setting_Label_display_of_distance {
            get {
                return ResourceManager.GetString("Setting_Label_display_of_distance", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Название модели.
        /// </summary>
        internal static string Common_ModelName {
            get {
                return ResourceManager.GetString("Common_ModelName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Код модели или серийный номер оборудования не введены.
        /// </summary>
        internal static string GarteLixShotRemanufacturingDialogMsg_ReportSaveValidation_NotInputModelOrSerial {
            get {
                return ResourceManager.GetString("GarteLixShotRemanufacturingDialogMsg_ReportSaveValidation_NotInputModelOrSerial", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Код и название модели*.
        /// </summary>
        internal static string ReportCreate_Label_model_code_and_name {
            get {
                return ResourceManager.GetString("ReportCreate_Label_model_code_and_name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Код модели.
        /// </summary>
        internal static string Common_ModelCode {
            get {
                return ResourceManager.GetString("Common_ModelCode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Поиск по состоянию оборудования.
        /// </summary>
        internal static string SearchByMachineryInfomation_Label_machine_condition_search {
            get {
                return ResourceManager.GetString("SearchByMachineryInfomation_Label_machine_condition_search", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Поиск.
        /// </summary>
        internal static string TabbedSearchPage_Title {
            get {
                return ResourceManager.GetString("TabbedSearchPage_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Найдено 0.
        /// </summary>
        internal static string Common_DialogMsg_NoMachineResult {
            get {
                return ResourceManager.GetString("Common_DialogMsg_NoMachineResult", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Название запчастей.
        /// </summary>
        internal static string PartsEditPage_Title {
            get {
                return ResourceManager.GetString("PartsEditPage_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Счётчик машинного времени не введен..
        /// </summary>
        internal static string Common_EnterHourMeterReading {
            get {
                return ResourceManager.GetString("Common_EnterHourMeterReading", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на по убыванию.
        /// </summary>
        internal static string Common_SortCondition_OperatingTime_Dec {
            get {
                return ResourceManager.GetString("Common_SortCondition_OperatingTime_Dec", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на по возрастанию.
        /// </summary>
        internal static string Common_SortCondition_OperatingTime_Inc {
            get {
                return ResourceManager.GetString("Common_SortCondition_OperatingTime_Inc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Временной.
        /// </summary>
        internal static string Common_TemporarySave {
            get {
                return ResourceManager.GetString("Common_TemporarySave", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не определенное / нормальное.
        /// </summary>
        internal static string Common_PartsCondition_NotParticular {
            get {
                return ResourceManager.GetString("Common_PartsCondition_NotParticular", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Особое.
        /// </summary>
        internal static string Common_PartsCondition_Particular {
            get {
                return ResourceManager.GetString("Common_PartsCondition_Particular", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Не удалось получить данные о местоположении..
        /// </summary>
        internal static string GarteLixShotRemanufacturingDialogMsg_FailedGetLoacationInfo {
            get {
                return ResourceManager.GetString("GarteLixShotRemanufacturingDialogMsg_FailedGetLoacationInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Авторизация.
        /// </summary>
        internal static string Login_Button_login {
            get {
                return ResourceManager.GetString("Login_Button_login", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Хотите выйти из Gartelix Manufacturing?.
        /// </summary>
        internal static string GarteLixShotRemanufacturingDialogMsg_Logout {
            get {
                return ResourceManager.GetString("GarteLixShotRemanufacturingDialogMsg_Logout", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Выход.
        /// </summary>
        internal static string Menu_Label_logout {
            get {
                return ResourceManager.GetString("Menu_Label_logout", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Новый отчет.
        /// </summary>
        internal static string ReportCreate_Title {
            get {
                return ResourceManager.GetString("ReportCreate_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Заметка.
        /// </summary>
        internal static string ReportList_Title {
            get {
                return ResourceManager.GetString("ReportList_Title", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Произошла ошибка при сохранении отчета во внутреннюю память телефона..
        /// </summary>
        internal static string GarteLixShotRemanufacturingDialogMsg_FailureSaveReportToLocal {
            get {
                return ResourceManager.GetString("GarteLixShotRemanufacturingDialogMsg_FailureSaveReportToLocal", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Введите как минимум один протокол обслуживания.
        /// </summary>
        internal static string GarteLixShotRemanufacturingDialogMsg_RequiredLeastThanOnePartsData {
            get {
                return ResourceManager.GetString("GarteLixShotRemanufacturingDialogMsg_RequiredLeastThanOnePartsData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Как минимум, один протокол проверки и обслуживания согласно остается..
        /// </summary>
        internal static string GarteLixShotRemanufacturingDialogMsg_RequiredLeastThanOnePartsDataAtPartsDelete {
            get {
                return ResourceManager.GetString("GarteLixShotRemanufacturingDialogMsg_RequiredLeastThanOnePartsDataAtPartsDelete", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на отчеты.
        /// </summary>
        internal static string Menu_Label_report {
            get {
                return ResourceManager.GetString("Menu_Label_report", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Сохранить данные QDS и пароль.
        /// </summary>
        internal static string Login_CheckBox_save_user_id_and_password {
            get {
                return ResourceManager.GetString("Login_CheckBox_save_user_id_and_password", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на ID или пароль неправильно.
        /// </summary>
        internal static string GarteLixShotRemanufacturingDialogMsg_InvalidateCharacterGesIdOrPassword {
            get {
                return ResourceManager.GetString("GarteLixShotRemanufacturingDialogMsg_InvalidateCharacterGesIdOrPassword", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Идентификатор пользователя.
        /// </summary>
        internal static string Login_Entry_user_id {
            get {
                return ResourceManager.GetString("Login_Entry_user_id", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на метр.
        /// </summary>
        internal static string Common_Unit_Meter {
            get {
                return ResourceManager.GetString("Common_Unit_Meter", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Установить домашнюю позицию.
        /// </summary>
        internal static string Setting_Label_reload_home_position {
            get {
                return ResourceManager.GetString("Setting_Label_reload_home_position", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на ноги.
        /// </summary>
        internal static string Common_Unit_Feet {
            get {
                return ResourceManager.GetString("Common_Unit_Feet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Напоминание о пароле.
        /// </summary>
        internal static string Login_Label_fogot_password {
            get {
                return ResourceManager.GetString("Login_Label_fogot_password", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Да.
        /// </summary>
        internal static string Common_Yes {
            get {
                return ResourceManager.GetString("Common_Yes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Пожалуйста, подключитесь к сети..
        /// </summary>
        internal static string CS_DialogMsg_ShouldConnectNetwork {
            get {
                return ResourceManager.GetString("CS_DialogMsg_ShouldConnectNetwork", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Тем не менее, могут использовать оффлайн?.
        /// </summary>
        internal static string GarteLixShotRemanufacturingDialogMsg_AskOfflineMode {
            get {
                return ResourceManager.GetString("GarteLixShotRemanufacturingDialogMsg_AskOfflineMode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Внимание.
        /// </summary>
        internal static string Common_DialogTitle_Caution {
            get {
                return ResourceManager.GetString("Common_DialogTitle_Caution", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Снимок.
        /// </summary>
        internal static string Capture_Title {
            get {
                return ResourceManager.GetString("Capture_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Удалить.
        /// </summary>
        internal static string Common_DialogTitle_Delete {
            get {
                return ResourceManager.GetString("Common_DialogTitle_Delete", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Сохраняете отчет?.
        /// </summary>
        internal static string GarteLixShotRemanufacturingDialogMsg_SaveReport {
            get {
                return ResourceManager.GetString("GarteLixShotRemanufacturingDialogMsg_SaveReport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Комментарий.
        /// </summary>
        internal static string Common_Comment {
            get {
                return ResourceManager.GetString("Common_Comment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Удалить протокол осмотра и обслуживания?.
        /// </summary>
        internal static string GarteLixShotRemanufacturingDialogMsg_DeletePartsInformation {
            get {
                return ResourceManager.GetString("GarteLixShotRemanufacturingDialogMsg_DeletePartsInformation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на GarteLix не может быть использован для клиентов на которые запрещено аренда..
        /// </summary>
        internal static string Common_DialogMsg_UsageProhibited {
            get {
                return ResourceManager.GetString("Common_DialogMsg_UsageProhibited", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Удалить отчет?.
        /// </summary>
        internal static string GarteLixShotRemanufacturingDialogMsg_DeleteReport {
            get {
                return ResourceManager.GetString("GarteLixShotRemanufacturingDialogMsg_DeleteReport", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Сохранить временно?.
        /// </summary>
        internal static string GarteLixShotRemanufacturingDialogMsg_TemporarySaveReport {
            get {
                return ResourceManager.GetString("GarteLixShotRemanufacturingDialogMsg_TemporarySaveReport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отмена.
        /// </summary>
        internal static string Common_Cancel {
            get {
                return ResourceManager.GetString("Common_Cancel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Подтвердить.
        /// </summary>
        internal static string Common_DialogTitle_Confirm {
            get {
                return ResourceManager.GetString("Common_DialogTitle_Confirm", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка.
        /// </summary>
        internal static string Common_DialogTitle_Error {
            get {
                return ResourceManager.GetString("Common_DialogTitle_Error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Нет.
        /// </summary>
        internal static string Common_No {
            get {
                return ResourceManager.GetString("Common_No", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Счётчик машинного времени.
        /// </summary>
        internal static string Common_PartsName_Hourmeter {
            get {
                return ResourceManager.GetString("Common_PartsName_Hourmeter", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Хотите выйти из GarteLix Manufacturing?.
        /// </summary>
        internal static string GarteLixShotRemanufacturingDialogMsg_ExitApplication {
            get {
                return ResourceManager.GetString("GarteLixShotRemanufacturingDialogMsg_ExitApplication", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на По электронной.
        /// </summary>
        internal static string Common_SendMail {
            get {
                return ResourceManager.GetString("Common_SendMail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Pin код или Vin код не введены.
        /// </summary>
        internal static string ScannerPage_Label_TopText {
            get {
                return ResourceManager.GetString("ScannerPage_Label_TopText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Выравнивайте штрихкод в рамке телефона.
        /// </summary>
        internal static string ScannerPage_Label_BottomText {
            get {
                return ResourceManager.GetString("ScannerPage_Label_BottomText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Поиск по QR-коду.
        /// </summary>
        internal static string SearchByQrCode_Subtitle {
            get {
                return ResourceManager.GetString("SearchByQrCode_Subtitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Как использовать.
        /// </summary>
        internal static string SearchByQrCode_Label_Caption_how_to_use {
            get {
                return ResourceManager.GetString("SearchByQrCode_Label_Caption_how_to_use", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на серийный номер оборудования (17 цифр) или модель не введены.
        /// </summary>
        internal static string Common_EnterPinVin {
            get {
                return ResourceManager.GetString("Common_EnterPinVin", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Код модели или серийный номер оборудования не введены.
        /// </summary>
        internal static string GarteLixShotRemanufacturingDialogMsg_ReportSaveValidation_RequirePinVinOrModelSerial {
            get {
                return ResourceManager.GetString("GarteLixShotRemanufacturingDialogMsg_ReportSaveValidation_RequirePinVinOrModelSerial", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на PIN код оборудования (17 цифр).
        /// </summary>
        internal static string ReportCreate_Label_pin_vin {
            get {
                return ResourceManager.GetString("ReportCreate_Label_pin_vin", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на ОК.
        /// </summary>
        internal static string Common_Ok {
            get {
                return ResourceManager.GetString("Common_Ok", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на 12 месяцев.
        /// </summary>
        internal static string Common_1_year {
            get {
                return ResourceManager.GetString("Common_1_year", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Неделя.
        /// </summary>
        internal static string Common_1_week {
            get {
                return ResourceManager.GetString("Common_1_week", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Месяц.
        /// </summary>
        internal static string Common_1_month {
            get {
                return ResourceManager.GetString("Common_1_month", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Необходимо согласие с условиями использования.
        /// </summary>
        internal static string GarteLixShotRemanufacturingDialogMsg_TermsOfService_CheckBoxUnChecked {
            get {
                return ResourceManager.GetString("GarteLixShotRemanufacturingDialogMsg_TermsOfService_CheckBoxUnChecked", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на ^\d{0,3}$.
        /// </summary>
        internal static string Common_Regex_ReportCount {
            get {
                return ResourceManager.GetString("Common_Regex_ReportCount", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Пожалуйста, включите GPS-.
        /// </summary>
        internal static string Common_LocationDisabled {
            get {
                return ResourceManager.GetString("Common_LocationDisabled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Копирование снимка#.
        /// </summary>
        internal static string Common_CopyPhoto {
            get {
                return ResourceManager.GetString("Common_CopyPhoto", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Копировать все фотографии.
        /// </summary>
        internal static string Common_CopyAllPhoto {
            get {
                return ResourceManager.GetString("Common_CopyAllPhoto", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на В настоящее время невозможно использовать GPS..
        /// </summary>
        internal static string Common_DialogMsg_LocationNotAvailable {
            get {
                return ResourceManager.GetString("Common_DialogMsg_LocationNotAvailable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Следующие сто.
        /// </summary>
        internal static string Common_Next100 {
            get {
                return ResourceManager.GetString("Common_Next100", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Авторизация дел закончилось. Пожалуйста, выполните вход..
        /// </summary>
        internal static string Common_InvalidRefreshToken {
            get {
                return ResourceManager.GetString("Common_InvalidRefreshToken", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Файл сохраняется в {0}. Пожалуйста, проверьте.
        /// </summary>
        internal static string Common_SavePhotoResult {
            get {
                return ResourceManager.GetString("Common_SavePhotoResult", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Пароль.
        /// </summary>
        internal static string Login_Entry_password {
            get {
                return ResourceManager.GetString("Login_Entry_password", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Счётчик машинного времени.
        /// </summary>
        internal static string ReportCreate_Label_operating_time {
            get {
                return ResourceManager.GetString("ReportCreate_Label_operating_time", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на ^\d{0,8}$.
        /// </summary>
        internal static string Common_Regex_MachineCount {
            get {
                return ResourceManager.GetString("Common_Regex_MachineCount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Код клиента.
        /// </summary>
        internal static string Common_CustomerCode {
            get {
                return ResourceManager.GetString("Common_CustomerCode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на ^\d{4}/\d{1,2}/\d{1,2}$.
        /// </summary>
        internal static string Common_Regex_DateFormat {
            get {
                return ResourceManager.GetString("Common_Regex_DateFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на ^\d{4}/\d{1,2}$.
        /// </summary>
        internal static string Common_Regex_DateFormatNotIncludeDay {
            get {
                return ResourceManager.GetString("Common_Regex_DateFormatNotIncludeDay", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на ^\d{4}/\d{1,2}/\d{1,2}$.
        /// </summary>
        internal static string Common_Regex_DateFormatForList {
            get {
                return ResourceManager.GetString("Common_Regex_DateFormatForList", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на ^\d{1,2}/\d{1,2}$.
        /// </summary>
        internal static string Common_Regex_LabelDateFormat {
            get {
                return ResourceManager.GetString("Common_Regex_LabelDateFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на yyyy/MM/dd.
        /// </summary>
        internal static string Common_XamlStringFormat_DateFormat {
            get {
                return ResourceManager.GetString("Common_XamlStringFormat_DateFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Обязательный ввод.
        /// </summary>
        internal static string Common_RequiredInput {
            get {
                return ResourceManager.GetString("Common_RequiredInput", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Протокол обслуживания удаляется.
        /// </summary>
        internal static string GarteLixShotRemanufacturingDialogMsg_DeletePartsInformation_Result {
            get {
                return ResourceManager.GetString("GarteLixShotRemanufacturingDialogMsg_DeletePartsInformation_Result", resourceCulture);
            }
        }

        internal static string GarteLixShotRemanufacturingDialogMsg_SearchByMachineryInformation_ValidationError {
            get {
                return ResourceManager.GetString("GarteLixShotRemanufacturingDialogMsg_SearchByMachineryInformation_ValidationError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Вход в систему не удалась..
        /// </summary>
        internal static string Common_DialogMsg_LoginAuthenticationNG {
            get {
                return ResourceManager.GetString("Common_DialogMsg_LoginAuthenticationNG", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Идентификатор пользователя или пароль неправильно.
        /// </summary>
        internal static string Common_DialogMsg_LoginAuthenticationExpiringClose {
            get {
                return ResourceManager.GetString("Common_DialogMsg_LoginAuthenticationExpiringClose", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Вам нужно согласиться с условиями предоставления услуг FENNETO..
        /// </summary>
        internal static string Common_DialogMsg_LoginGarteLixDisagree {
            get {
                return ResourceManager.GetString("Common_DialogMsg_LoginGarteLixDisagree", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Пожалуйста, авторизируйтесь.
        /// </summary>
        internal static string Common_DialogMsg_AskLogin {
            get {
                return ResourceManager.GetString("Common_DialogMsg_AskLogin", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Получить все изменения?.
        /// </summary>
        internal static string ReportCreate_DialogMsg_AskDiscardChanges {
            get {
                return ResourceManager.GetString("ReportCreate_DialogMsg_AskDiscardChanges", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Время работы не введено..
        /// </summary>
        internal static string Common_DialogMsg_ValidationRequireOperatingTime {
            get {
                return ResourceManager.GetString("Common_DialogMsg_ValidationRequireOperatingTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Тем не менее, пароль неправильный..
        /// </summary>
        internal static string Common_DialogMsg_PasswordIsIncorrect {
            get {
                return ResourceManager.GetString("Common_DialogMsg_PasswordIsIncorrect", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Руководство по установке.
        /// </summary>
        internal static string Menu_Label_manual {
            get {
                return ResourceManager.GetString("Menu_Label_manual", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Вы хотите скачать файл из Интернета?.
        /// </summary>
        internal static string Common_DialogMsg_AskManualDownload {
            get {
                return ResourceManager.GetString("Common_DialogMsg_AskManualDownload", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на No file exists on the server.
        ///Вы хотите скачать файл из Интернета?.
        /// </summary>
        internal static string Common_DialogMsg_AskManualDownload_NoExists {
            get {
                return ResourceManager.GetString("Common_DialogMsg_AskManualDownload_NoExists", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Файл сохранен в {0}.
        ///{1}.
        /// </summary>
        internal static string Common_DialogMsg_ResultManualDownload {
            get {
                return ResourceManager.GetString("Common_DialogMsg_ResultManualDownload", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Пожалуйста, установите приложение для чтения pdf-файлов, такие как Adobe Reader.
        ///Pdf-файл был сохранен во внутренней памяти..
        /// </summary>
        internal static string Common_DialogMsg_NoInstalledPdfApplication {
            get {
                return ResourceManager.GetString("Common_DialogMsg_NoInstalledPdfApplication", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Разбросанные.
        /// </summary>
        internal static string Setting_Label_wide_area {
            get {
                return ResourceManager.GetString("Setting_Label_wide_area", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Авторизация прошла неуспешно.
        ///Аккаунт {0} не является сертифицированной сервисной компанией FENNETO..
        /// </summary>
        internal static string Common_DialogMsg_LoginAuthenticationNgSystemPriviledge {
            get {
                return ResourceManager.GetString("Common_DialogMsg_LoginAuthenticationNgSystemPriviledge", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Поиск по всей стране.
        /// </summary>
        internal static string Setting_Label_HeldMachineSearchAll {
            get {
                return ResourceManager.GetString("Setting_Label_HeldMachineSearchAll", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Получение всей информации будет выполняться, только если вы нажмете кнопку Ок. Вы хотите получить все данные?.
        /// </summary>
        internal static string GarteLixShotRemanufacturingDialogMsg_AskDownloadHeldMachineAllInfo {
            get {
                return ResourceManager.GetString("GarteLixShotRemanufacturingDialogMsg_AskDownloadHeldMachineAllInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Установлена исходная позиция..
        /// </summary>
        internal static string GarteLixShotRemanufacturingDialogMsg_AskSetHomePosition {
            get {
                return ResourceManager.GetString("GarteLixShotRemanufacturingDialogMsg_AskSetHomePosition", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Доступно обновление {0}. Пожалуйста, обновите.
        /// </summary>
        internal static string Common_DialogMsg_NewVersionAvailable {
            get {
                return ResourceManager.GetString("Common_DialogMsg_NewVersionAvailable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Завершение регистрации отчета.
        /// </summary>
        internal static string DialogMsg_CompletionOfReportRegistration {
            get {
                return ResourceManager.GetString("DialogMsg_CompletionOfReportRegistration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Закрыть.
        /// </summary>
        internal static string Button_Close {
            get {
                return ResourceManager.GetString("Button_Close", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Выберите радиус поиска.
        /// </summary>
        internal static string Title_SelectSearchRadius {
            get {
                return ResourceManager.GetString("Title_SelectSearchRadius", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Очистить.
        /// </summary>
        internal static string Common_Clear {
            get {
                return ResourceManager.GetString("Common_Clear", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Действие после ввода номера протокола.
        /// </summary>
        internal static string Specified_Botton_Label {
            get {
                return ResourceManager.GetString("Specified_Botton_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Тип.
        /// </summary>
        internal static string Common_Choices_ReportType {
            get {
                return ResourceManager.GetString("Common_Choices_ReportType", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Возврат.
        /// </summary>
        internal static string Choices_Core_Return {
            get {
                return ResourceManager.GetString("Choices_Core_Return", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Потеря кора.
        /// </summary>
        internal static string Choices_Core_Total_Loss {
            get {
                return ResourceManager.GetString("Choices_Core_Total_Loss", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Прием.
        /// </summary>
        internal static string Choices_Acceptance_Inspection {
            get {
                return ResourceManager.GetString("Choices_Acceptance_Inspection", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Прием (ввод вручную).
        /// </summary>
        internal static string Choices_Acceptance_Inspection_Manual_Input {
            get {
                return ResourceManager.GetString("Choices_Acceptance_Inspection_Manual_Input", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Аналитическое исследование.
        /// </summary>
        internal static string Choices_Analysis {
            get {
                return ResourceManager.GetString("Choices_Analysis", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Сбор кора.
        /// </summary>
        internal static string Title_InspectionName_Core {
            get {
                return ResourceManager.GetString("Title_InspectionName_Core", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Потеря кора.
        /// </summary>
        internal static string Title_InspectionName_CoreLost {
            get {
                return ResourceManager.GetString("Title_InspectionName_CoreLost", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Опр­ление.
        /// </summary>
        internal static string Title_InspectionName_Receive {
            get {
                return ResourceManager.GetString("Title_InspectionName_Receive", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Прием (ввод вручную).
        /// </summary>
        internal static string Title_InspectionName_ManualReceive {
            get {
                return ResourceManager.GetString("Title_InspectionName_ManualReceive", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Все.
        /// </summary>
        internal static string Title_Capture_Category_Entire {
            get {
                return ResourceManager.GetString("Title_Capture_Category_Entire", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Деталь.
        /// </summary>
        internal static string Title_Capture_Category_Parts {
            get {
                return ResourceManager.GetString("Title_Capture_Category_Parts", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Другое.
        /// </summary>
        internal static string Title_Capture_Category_Other {
            get {
                return ResourceManager.GetString("Title_Capture_Category_Other", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Снимок.
        /// </summary>
        internal static string Title_Capture_Category_Photo {
            get {
                return ResourceManager.GetString("Title_Capture_Category_Photo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Причина возврата*.
        /// </summary>
        internal static string ReportCreate_Label_ReturnType {
            get {
                return ResourceManager.GetString("ReportCreate_Label_ReturnType", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Пожалуйста, выберите причину возврата.
        /// </summary>
        internal static string ReportCreate_Placeholder_ReturnType {
            get {
                return ResourceManager.GetString("ReportCreate_Placeholder_ReturnType", resourceCulture);
            }
        }

        /// <summary>
        /// Ремонт. Причина возврата
        ///.
        /// </summary>
        internal static string ReportCreate_Dialog_ReturnType {
            get {
                return ResourceManager.GetString("ReportCreate_Dialog_ReturnType", resourceCulture);
            }
        }

        /// <summary>
        /// Обычный возврат.
        /// </summary>
        internal static string Common_ReturnType_Normal_Return {
            get {
                return ResourceManager.GetString("Common_ReturnType_Normal_Return", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Запрос для расследования.
        /// </summary>
        internal static string Common_ReturnType_Request_For_Investigation {
            get {
                return ResourceManager.GetString("Common_ReturnType_Request_For_Investigation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Новое заявление.
        /// </summary>
        internal static string Common_ReturnType_New_Claim {
            get {
                return ResourceManager.GetString("Common_ReturnType_New_Claim", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Восстановленные товары претензии.
        /// </summary>
        internal static string Common_ReturnType_Reclaimed_Goods_Claim {
            get {
                return ResourceManager.GetString("Common_ReturnType_Reclaimed_Goods_Claim", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Номер коносамента.
        /// </summary>
        internal static string ReportCreate_Label_FirNo {
            get {
                return ResourceManager.GetString("ReportCreate_Label_FirNo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Дата поставки*.
        /// </summary>
        internal static string ReportCreate_Label_ShipmentDt {
            get {
                return ResourceManager.GetString("ReportCreate_Label_ShipmentDt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Доставка. Дата.
        /// </summary>
        internal static string ReportCreate_Dialog_ShipmentDt {
            get {
                return ResourceManager.GetString("ReportCreate_Dialog_ShipmentDt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Номер спецификации*.
        /// </summary>
        internal static string ReportCreate_Label_OrderNo {
            get {
                return ResourceManager.GetString("ReportCreate_Label_OrderNo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Пожалуйста, введите код или имя клиента.
        /// </summary>
        internal static string ReportCreate_Placeholder_OrderNo {
            get {
                return ResourceManager.GetString("ReportCreate_Placeholder_OrderNo", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Пожалуйста, выберите хороший / GOOD, требует ремонта / Bad, Неремонтопригодный / NO-GOOD.
        /// </summary>
        internal static string ReportCreate_Label_Core {
            get {
                return ResourceManager.GetString("ReportCreate_Label_Core", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Пожалуйста, выберите хороший / GOOD, Требует ремонта / Bad, Неремонтопригодный / NO-GOOD.
        /// </summary>
        internal static string ReportCreate_Placeholder_Core {
            get {
                return ResourceManager.GetString("ReportCreate_Placeholder_Core", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Состояния ядра.
        /// </summary>
        internal static string ReportCreate_Dialog_Core {
            get {
                return ResourceManager.GetString("ReportCreate_Dialog_Core", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Номер.
        /// </summary>
        internal static string ReportCreate_Label_Number {
            get {
                return ResourceManager.GetString("ReportCreate_Label_Number", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Номер детали.
        /// </summary>
        internal static string ReportCreate_Label_PartsNo {
            get {
                return ResourceManager.GetString("ReportCreate_Label_PartsNo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Серийный номер.
        /// </summary>
        internal static string ReportCreate_Label_PartsSerialNumber {
            get {
                return ResourceManager.GetString("ReportCreate_Label_PartsSerialNumber", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Причина отказа при обмене.
        /// </summary>
        internal static string ReportCreate_Label_ExchangeReason {
            get {
                return ResourceManager.GetString("ReportCreate_Label_ExchangeReason", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ремонтная возможность.
        /// </summary>
        internal static string ReportCreate_Label_Reman {
            get {
                return ResourceManager.GetString("ReportCreate_Label_Reman", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Пожалуйста, выберите.
        /// </summary>
        internal static string ReportCreate_Placeholder_Reman {
            get {
                return ResourceManager.GetString("ReportCreate_Placeholder_Reman", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ремонтная возможность.
        /// </summary>
        internal static string ReportCreate_Dialog_Reman {
            get {
                return ResourceManager.GetString("ReportCreate_Dialog_Reman", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Свободный отзыв.
        /// </summary>
        internal static string ReportCreate_Label_Comment {
            get {
                return ResourceManager.GetString("ReportCreate_Label_Comment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Пожалуйста, установите флаг.
        /// </summary>
        internal static string GarteLixShotRemanufacturing_DialogMsg_ReportSaveValidation_Require {
            get {
                return ResourceManager.GetString("GarteLixShotRemanufacturing_DialogMsg_ReportSaveValidation_Require", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Как минимум 1 деталь, чтобы отобразить, пожалуйста, Также требуется 1 или более информации кора..
        /// </summary>
        internal static string GarteLixShotRemanufacturing_DialogMsg_RequiredLeastThanDisplayPartsData {
            get {
                return ResourceManager.GetString("GarteLixShotRemanufacturing_DialogMsg_RequiredLeastThanDisplayPartsData", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Выберите возвратную возможность для восстановления или возврата информации.
        /// </summary>
        internal static string GarteLixShotRemanufacturing_DialogMsg_ReportSaveValidation_ReturnReman {
            get {
                return ResourceManager.GetString("GarteLixShotRemanufacturing_DialogMsg_ReportSaveValidation_ReturnReman", resourceCulture);
            }
        }

        internal static string GarteLixShotRemanufacturing_DialogMsg_OverMaxOtherPartsListSize {
            get {
                return ResourceManager.GetString("GarteLixShotRemanufacturing_DialogMsg_OverMaxOtherPartsListSize", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на 1 или более фотографии принтера, пожалуйста, чтобы зарегистрировать информацию о детали.
        /// </summary>
        internal static string GarteLixShotRemanufacturing_DialogMsg_ReportSaveValidation_PartsData {
            get {
                return ResourceManager.GetString("GarteLixShotRemanufacturing_DialogMsg_ReportSaveValidation_PartsData", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Пожалуйста, выберите Core Photo от вкладки или введите информацию Core Пожалуйста, чтобы зарегистрировать информацию о ядре.
        /// </summary>
        internal static string GarteLixShotRemanufacturing_DialogMsg_ReportSaveValidation_CoreProductCdData {
            get {
                return ResourceManager.GetString("GarteLixShotRemanufacturing_DialogMsg_ReportSaveValidation_CoreProductCdData", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Пожалуйста, установите дату доставки, чтобы зарегистрировать информацию о доставке.
        /// </summary>
        internal static string GarteLixShotRemanufacturing_DialogMsg_ReportSaveValidation_DeliveryData {
            get {
                return ResourceManager.GetString("GarteLixShotRemanufacturing_DialogMsg_ReportSaveValidation_DeliveryData", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Пожалуйста, введите номер накладной.
        /// </summary>
        internal static string GarteLixShotRemanufacturing_DialogMsg_ReportSaveValidation_FIRNo {
            get {
                return ResourceManager.GetString("GarteLixShotRemanufacturing_DialogMsg_ReportSaveValidation_FIRNo", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на QR.
        /// </summary>
        internal static string ManualReportCreate_Button_QR {
            get {
                return ResourceManager.GetString("ManualReportCreate_Button_QR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на ID.
        /// </summary>
        internal static string ManualReportCreate_Button_ID {
            get {
                return ResourceManager.GetString("ManualReportCreate_Button_ID", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Дата завершения*.
        /// </summary>
        internal static string ManualReportCreate_Label_AcceptedDate {
            get {
                return ResourceManager.GetString("ManualReportCreate_Label_AcceptedDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Дата завершения.
        /// </summary>
        internal static string ManualReportCreate_Dialog_AcceptedDate {
            get {
                return ResourceManager.GetString("ManualReportCreate_Dialog_AcceptedDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Номер спецификации*.
        /// </summary>
        internal static string ManualReportCreate_Label_OrderNo {
            get {
                return ResourceManager.GetString("ManualReportCreate_Label_OrderNo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Пожалуйста, введите цифру.
        /// </summary>
        internal static string ManualReportCreate_Placeholder_OrderNo {
            get {
                return ResourceManager.GetString("ManualReportCreate_Placeholder_OrderNo", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Номер контроля завода*.
        /// </summary>
        internal static string ManualReportCreate_Label_FactoryManageNo {
            get {
                return ResourceManager.GetString("ManualReportCreate_Label_FactoryManageNo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Состояния ядра*.
        /// </summary>
        internal static string ManualReportCreate_Label_Core {
            get {
                return ResourceManager.GetString("ManualReportCreate_Label_Core", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Пожалуйста, выберите хороший / GOOD, Требует ремонта / Bad, Неремонтопригодный / NO-GOOD.
        /// </summary>
        internal static string ManualReportCreate_Placeholder_Core {
            get {
                return ResourceManager.GetString("ManualReportCreate_Placeholder_Core", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Состояния ядра.
        /// </summary>
        internal static string ManualReportCreate_Dialog_Core {
            get {
                return ResourceManager.GetString("ManualReportCreate_Dialog_Core", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Номер.
        /// </summary>
        internal static string ManualReportCreate_Label_Number {
            get {
                return ResourceManager.GetString("ManualReportCreate_Label_Number", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Номер детали,.
        /// </summary>
        internal static string ManualReportCreate_Label_PartsNo {
            get {
                return ResourceManager.GetString("ManualReportCreate_Label_PartsNo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Номер детали*.
        /// </summary>
        internal static string ManualReportCreate_Label_AcceptedPartsNo {
            get {
                return ResourceManager.GetString("ManualReportCreate_Label_AcceptedPartsNo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Серийный номер.
        /// </summary>
        internal static string ManualReportCreate_Label_PartsSerialNumber {
            get {
                return ResourceManager.GetString("ManualReportCreate_Label_PartsSerialNumber", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ремонт возможность*.
        /// </summary>
        internal static string ManualReportCreate_Label_ReceiveType {
            get {
                return ResourceManager.GetString("ManualReportCreate_Label_ReceiveType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Установите флаг, для обнаружения .
        /// </summary>
        internal static string ManualReportCreate_CheckBox_Label_ReceiveType {
            get {
                return ResourceManager.GetString("ManualReportCreate_CheckBox_Label_ReceiveType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ненормальное состояние*.
        /// </summary>
        internal static string ManualReportCreate_Label_AbNormal {
            get {
                return ResourceManager.GetString("ManualReportCreate_Label_AbNormal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Да.
        /// </summary>
        internal static string ManualReportCreate_Button_Yes {
            get {
                return ResourceManager.GetString("ManualReportCreate_Button_Yes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Нет.
        /// </summary>
        internal static string ManualReportCreate_Button_No {
            get {
                return ResourceManager.GetString("ManualReportCreate_Button_No", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Предложения по улучшению*.
        /// </summary>
        internal static string ManualReportCreate_Label_Improvement {
            get {
                return ResourceManager.GetString("ManualReportCreate_Label_Improvement", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Другие улучшения.
        /// </summary>
        internal static string ManualReportCreate_Label_OtherContent {
            get {
                return ResourceManager.GetString("ManualReportCreate_Label_OtherContent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Свободный отзыв.
        /// </summary>
        internal static string ManualReportCreate_Label_Comment {
            get {
                return ResourceManager.GetString("ManualReportCreate_Label_Comment", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на ID отчета не введен.
        /// </summary>
        internal static string Common_EnterReportID {
            get {
                return ResourceManager.GetString("Common_EnterReportID", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Примечание*.
        /// </summary>
        internal static string PartsEdit_Label_Comment {
            get {
                return ResourceManager.GetString("PartsEdit_Label_Comment", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Возникла сетевая ошибка. Необходимо временно сохранить.
        /// </summary>
        internal static string GarteLixShotRemanufacturingDialogMsg_NetWorkError {
            get {
                return ResourceManager.GetString("GarteLixShotRemanufacturingDialogMsg_NetWorkError", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Пожалуйста, выберите.
        /// </summary>
        internal static string PartsData_01_Entire {
            get {
                return ResourceManager.GetString("PartsData_01_Entire", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Фотографии #.
        /// </summary>
        internal static string PartsData_02_SerialNo {
            get {
                return ResourceManager.GetString("PartsData_02_SerialNo", resourceCulture);
            }
        }
        
        internal static string PartsData_03_Other {
            get {
                return ResourceManager.GetString("PartsData_03_Other", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Сохранить?.
        /// </summary>
        internal static string GarteLixShotRemanufacturing_DialogMsg_AskSavePhoto {
            get {
                return ResourceManager.GetString("GarteLixShotRemanufacturing_DialogMsg_AskSavePhoto", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Выберите необходимый тип отчета для регистрации.
        /// </summary>
        internal static string Setting_Label_ReportType_Visiable {
            get {
                return ResourceManager.GetString("Setting_Label_ReportType_Visiable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Хорошее состояние.
        /// </summary>
        internal static string Common_CommentCode_GoodCondition {
            get {
                return ResourceManager.GetString("Common_CommentCode_GoodCondition", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Нормальный износ.
        /// </summary>
        internal static string Common_CommentCode_NormalWear {
            get {
                return ResourceManager.GetString("Common_CommentCode_NormalWear", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Изношенный.
        /// </summary>
        internal static string Common_CommentCode_Worn {
            get {
                return ResourceManager.GetString("Common_CommentCode_Worn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Скретч (полоса царапина).
        /// </summary>
        internal static string Common_CommentCode_Scratch {
            get {
                return ResourceManager.GetString("Common_CommentCode_Scratch", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ржавый.
        /// </summary>
        internal static string Common_CommentCode_Rust {
            get {
                return ResourceManager.GetString("Common_CommentCode_Rust", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Пересечь.
        /// </summary>
        internal static string Common_CommentCode_Crack {
            get {
                return ResourceManager.GetString("Common_CommentCode_Crack", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Щербатый.
        /// </summary>
        internal static string Common_CommentCode_Chipped {
            get {
                return ResourceManager.GetString("Common_CommentCode_Chipped", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Перелом.
        /// </summary>
        internal static string Common_CommentCode_Fracture {
            get {
                return ResourceManager.GetString("Common_CommentCode_Fracture", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Деформация.
        /// </summary>
        internal static string Common_CommentCode_Deformation {
            get {
                return ResourceManager.GetString("Common_CommentCode_Deformation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Апвинг.
        /// </summary>
        internal static string Common_CommentCode_Convitation {
            get {
                return ResourceManager.GetString("Common_CommentCode_Convitation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Эрозия.
        /// </summary>
        internal static string Common_CommentCode_Erosion {
            get {
                return ResourceManager.GetString("Common_CommentCode_Erosion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Разрушение частиц.
        /// </summary>
        internal static string Common_CommentCode_Flaking {
            get {
                return ResourceManager.GetString("Common_CommentCode_Flaking", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Выбоина.
        /// </summary>
        internal static string Common_CommentCode_Pitching {
            get {
                return ResourceManager.GetString("Common_CommentCode_Pitching", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Трение.
        /// </summary>
        internal static string Common_CommentCode_Fretting {
            get {
                return ResourceManager.GetString("Common_CommentCode_Fretting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Искаженный.
        /// </summary>
        internal static string Common_CommentCode_Distorted {
            get {
                return ResourceManager.GetString("Common_CommentCode_Distorted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Обесцвечивание.
        /// </summary>
        internal static string Common_CommentCode_Discoloration {
            get {
                return ResourceManager.GetString("Common_CommentCode_Discoloration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Clogwheel.
        /// </summary>
        internal static string Common_CommentCode_Galling {
            get {
                return ResourceManager.GetString("Common_CommentCode_Galling", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Несоединение.
        /// </summary>
        internal static string Common_CommentCode_Disconnection {
            get {
                return ResourceManager.GetString("Common_CommentCode_Disconnection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Повреждение от перегрузки.
        /// </summary>
        internal static string Common_CommentCode_BurnOut {
            get {
                return ResourceManager.GetString("Common_CommentCode_BurnOut", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Коррозия.
        /// </summary>
        internal static string Common_CommentCode_Corrosion {
            get {
                return ResourceManager.GetString("Common_CommentCode_Corrosion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Невозможно сломать.
        /// </summary>
        internal static string Common_CommentCode_CannotDisassemble {
            get {
                return ResourceManager.GetString("Common_CommentCode_CannotDisassemble", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на изкачественная репродукция.
        /// </summary>
        internal static string Common_CommentCode_Imitation {
            get {
                return ResourceManager.GetString("Common_CommentCode_Imitation", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на иное.
        /// </summary>
        internal static string Common_CommentCode_Others {
            get {
                return ResourceManager.GetString("Common_CommentCode_Others", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Новая Установка.
        /// </summary>
        internal static string Common_DisassemblyType_New {
            get {
                return ResourceManager.GetString("Common_DisassemblyType_New", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ремонтная Установка.
        /// </summary>
        internal static string Common_DisassemblyType_Repair {
            get {
                return ResourceManager.GetString("Common_DisassemblyType_Repair", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Восстановление Установка.
        /// </summary>
        internal static string Common_DisassemblyType_Reman {
            get {
                return ResourceManager.GetString("Common_DisassemblyType_Reman", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Пожалуйста, чтобы прочитать QR-код для главы протокола.
        /// </summary>
        internal static string Title_Inspection_InputQR_CoreReportID {
            get {
                return ResourceManager.GetString("Title_Inspection_InputQR_CoreReportID", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Пожалуйста, чтобы прочитать QR-код для главы протокола принятия решения.
        /// </summary>
        internal static string Title_Inspection_InputQR_ReceiveReportID {
            get {
                return ResourceManager.GetString("Title_Inspection_InputQR_ReceiveReportID", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Дата разборки.
        /// </summary>
        internal static string Title_Inspection_DisassemblyDate {
            get {
                return ResourceManager.GetString("Title_Inspection_DisassemblyDate", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Тип разборки.
        /// </summary>
        internal static string Title_Inspection_DisassemblyType {
            get {
                return ResourceManager.GetString("Title_Inspection_DisassemblyType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Расположение {0}разборки.
        /// </summary>
        internal static string Title_Inspection_DisassemblyLocation {
            get {
                return ResourceManager.GetString("Title_Inspection_DisassemblyLocation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Выберите Класс.
        /// </summary>
        internal static string Title_SelectClassType {
            get {
                return ResourceManager.GetString("Title_SelectClassType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Свободный комментарий.
        /// </summary>
        internal static string Title_FreeComment {
            get {
                return ResourceManager.GetString("Title_FreeComment", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Обследование.
        /// </summary>
        internal static string Choices_Disassembly_Report {
            get {
                return ResourceManager.GetString("Choices_Disassembly_Report", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Обследование (ввод вручную).
        /// </summary>
        internal static string Choices_Disassembly_Report_Manual_Input {
            get {
                return ResourceManager.GetString("Choices_Disassembly_Report_Manual_Input", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Выбирать. Разборка. Данные.
        /// </summary>
        internal static string DialogTitle_Inspection_SelectDisassemblyData {
            get {
                return ResourceManager.GetString("DialogTitle_Inspection_SelectDisassemblyData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Выбирать. Разборка. Тип.
        /// </summary>
        internal static string DialogTitle_Inspection_SelectDisassemblyType {
            get {
                return ResourceManager.GetString("DialogTitle_Inspection_SelectDisassemblyType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Разборка. Тип*.
        /// </summary>
        internal static string PickerTitle_Inspection_SelectDisassemblyType {
            get {
                return ResourceManager.GetString("PickerTitle_Inspection_SelectDisassemblyType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Выберите разборки. Посылка.
        /// </summary>
        internal static string DialigTitle_Inspection_SelectDisassemblyLocation {
            get {
                return ResourceManager.GetString("DialigTitle_Inspection_SelectDisassemblyLocation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Местонахождение разборки*.
        /// </summary>
        internal static string PickerTitle_Inspection_SelectDisassemblyLocation {
            get {
                return ResourceManager.GetString("PickerTitle_Inspection_SelectDisassemblyLocation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Номер накладной*.
        /// </summary>
        internal static string Title_Inspection_InvoiceNo {
            get {
                return ResourceManager.GetString("Title_Inspection_InvoiceNo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Имя филиала*.
        /// </summary>
        internal static string Title_Inspection_OfficeName {
            get {
                return ResourceManager.GetString("Title_Inspection_OfficeName", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Выберите Большой.
        /// </summary>
        internal static string Title_SelectLargeType {
            get {
                return ResourceManager.GetString("Title_SelectLargeType", resourceCulture);
            }
        }
        
        internal static string Title_SelectMiddleType {
            get {
                return ResourceManager.GetString("Title_SelectMiddleType", resourceCulture);
            }
        }
        
        internal static string Title_SelectCommentType {
            get {
                return ResourceManager.GetString("Title_SelectCommentType", resourceCulture);
            }
        }
        
        internal static string DialogTitle_SelectCommentType {
            get {
                return ResourceManager.GetString("DialogTitle_SelectCommentType", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Комментарии для восстановления деталей без обязательного ввода.
        /// </summary>
        internal static string SoltaRenDialogMsg_VilidateCheckError_RemanParts {
            get {
                return ResourceManager.GetString("SoltaRenDialogMsg_VilidateCheckError_RemanParts", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Не вводите данные по реставрации деталей при выборе Основной. Восстановления.
        /// </summary>
        internal static string SoltaRen_DialogMsg_ReportSaveValidation_RemanParts {
            get {
                return ResourceManager.GetString("SoltaRen_DialogMsg_ReportSaveValidation_RemanParts", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Человек, который хочет создать сообщение, должен войти в &quot;г.+числовые данные+время&quot; информации. Никаких данных, пожалуйста, возьмите сообщение.
        /// </summary>
        internal static string Error_TakePhotos_After_GetInformation_ {
            get {
                return ResourceManager.GetString("Error_TakePhotos_After_GetInformation ", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Администрация оборудования не существует.
        ///Установите, если информация не разобраться..
        /// </summary>
        internal static string Common_DialogMsg_Error_NotMachineData {
            get {
                return ResourceManager.GetString("Common_DialogMsg_Error_NotMachineData", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Не удалось отправить.
        ///Пожалуйста, свяжитесь с администратором ConSlite..
        /// </summary>
        internal static string ReportRegistered_DialogMsg_Error_FailedSendEmail {
            get {
                return ResourceManager.GetString("ReportRegistered_DialogMsg_Error_FailedSendEmail", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Отчет о завершении отражено в прием. Вы не можете изменить его.
        ///Хотите перечислить этот отчет как временный?.
        /// </summary>
        internal static string Common_DialogMsg_Error_AcceptedReceive {
            get {
                return ResourceManager.GetString("Common_DialogMsg_Error_AcceptedReceive", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отчет о завершении отражено в протокол обслуживания запчастей. Вы не можете изменить его.
        ///Вы хотите список этих отчетов в качестве временных?.
        /// </summary>
        internal static string Common_DialogMsg_Error_AcceptedDisassembly {
            get {
                return ResourceManager.GetString("Common_DialogMsg_Error_AcceptedDisassembly", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Пожалуйста, введите QR-код низ или номер завода управления..
        /// </summary>
        internal static string Common_DialogMsg_InputFactoryManageNo {
            get {
                return ResourceManager.GetString("Common_DialogMsg_InputFactoryManageNo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Входной идентификатор.
        /// </summary>
        internal static string Button_Title_InputID_FactoryManageNo {
            get {
                return ResourceManager.GetString("Button_Title_InputID_FactoryManageNo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Чтение QR-кода.
        /// </summary>
        internal static string Button_Title_ReadQR_FactoryManageNo {
            get {
                return ResourceManager.GetString("Button_Title_ReadQR_FactoryManageNo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Тип {FENNETO}.
        /// </summary>
        internal static string Common_RemanType_FENNETO {
            get {
                return ResourceManager.GetString("Common_RemanType_FENNETO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Тип {HCMA}.
        /// </summary>
        internal static string Common_RemanType_HCMA {
            get {
                return ResourceManager.GetString("Common_RemanType_HCMA", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Тип {HCME}.
        /// </summary>
        internal static string Common_RemanType_HCME {
            get {
                return ResourceManager.GetString("Common_RemanType_HCME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Тип {HCMZ}.
        /// </summary>
        internal static string Common_RemanType_HCMZ {
            get {
                return ResourceManager.GetString("Common_RemanType_HCMZ", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Тип {HCA}.
        /// </summary>
        internal static string Common_RemanType_HCA {
            get {
                return ResourceManager.GetString("Common_RemanType_HCA", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Тип {HAP}.
        /// </summary>
        internal static string Common_RemanType_HAP {
            get {
                return ResourceManager.GetString("Common_RemanType_HAP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Тип {HCS}.
        /// </summary>
        internal static string Common_RemanType_HCS {
            get {
                return ResourceManager.GetString("Common_RemanType_HCS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Тип {THCM}.
        /// </summary>
        internal static string Common_RemanType_THCM {
            get {
                return ResourceManager.GetString("Common_RemanType_THCM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Тип {Запчасти FENNETO}.
        /// </summary>
        internal static string Common_RemanType_PartsFENNETO {
            get {
                return ResourceManager.GetString("Common_RemanType_PartsFENNETO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Тип {HCMI}.
        /// </summary>
        internal static string Common_RemanType_HCMI {
            get {
                return ResourceManager.GetString("Common_RemanType_HCMI", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Для того, чтобы зарегистрировать основной информации, для разборки. Пожалуйста, выберите ядро фотографии вкладке или ввести основную информацию.
        /// </summary>
        internal static string SoltaRen_DialogMsg_ReportSaveValidation_CoreProductCd {
            get {
                return ResourceManager.GetString("SoltaRen_DialogMsg_ReportSaveValidation_CoreProductCd", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Пожалуйста, введите номер детали. Вы можете войти в данных, если вы войдете в информацию о детали..
        /// </summary>
        internal static string SoltaRen_DialogMsg_ReportSaveValidation_PartsNo {
            get {
                return ResourceManager.GetString("SoltaRen_DialogMsg_ReportSaveValidation_PartsNo", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Пожалуйста, установите номер контроля управления.
        /// </summary>
        internal static string SoltaRen_DialogMsg_ReportSaveValidation_FactoryManageNo {
            get {
                return ResourceManager.GetString("SoltaRen_DialogMsg_ReportSaveValidation_FactoryManageNo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Варианты разборки.
        /// </summary>
        internal static string Choices_Installation_Report {
            get {
                return ResourceManager.GetString("Choices_Installation_Report", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Единицы измерения*.
        /// </summary>
        internal static string ReportCreate_Label_Unit {
            get {
                return ResourceManager.GetString("ReportCreate_Label_Unit", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Единицы измерения
        ///.
        /// </summary>
        internal static string ReportCreate_Dialog_Unit {
            get {
                return ResourceManager.GetString("ReportCreate_Dialog_Unit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Удалить запрос*.
        /// </summary>
        internal static string ReportCreate_Label_RemovalPartsData {
            get {
                return ResourceManager.GetString("ReportCreate_Label_RemovalPartsData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Дата установки*.
        /// </summary>
        internal static string ReportCreate_Label_RemovalPartsDt {
            get {
                return ResourceManager.GetString("ReportCreate_Label_RemovalPartsDt", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Удалить запрос. Дата
        ///.
        /// </summary>
        internal static string ReportCreate_Dialog_RemovalPartsDt {
            get {
                return ResourceManager.GetString("ReportCreate_Dialog_RemovalPartsDt", resourceCulture);
            }
        }
        
        internal static string ReportCreate_Label_InstallPartsData {
            get {
                return ResourceManager.GetString("ReportCreate_Label_InstallPartsData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Установить мероприятие*.
        /// </summary>
        internal static string ReportCreate_Label_InstallPartsDt {
            get {
                return ResourceManager.GetString("ReportCreate_Label_InstallPartsDt", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Установить информация. Дата
        ///.
        /// </summary>
        internal static string ReportCreate_Dialog_InstallPartsDt {
            get {
                return ResourceManager.GetString("ReportCreate_Dialog_InstallPartsDt", resourceCulture);
            }
        }

        internal static string ReportCreate_Label_Office {
            get {
                return ResourceManager.GetString("ReportCreate_Label_Office", resourceCulture);
            }
        }

        /// <summary>
        /// Камера или Галерея.
        /// </summary>
        internal static string DialogTitle_CameraOrGallery {
            get {
                return ResourceManager.GetString("DialogTitle_CameraOrGallery", resourceCulture);
            }
        }

        /// <summary>
        /// Камера.
        /// </summary>
        internal static string Choices_Camera {
            get {
                return ResourceManager.GetString("Choices_Camera", resourceCulture);
            }
        }

        /// <summary>
        /// Галерея.
        /// </summary>
        internal static string Choices_Gallery {
            get {
                return ResourceManager.GetString("Choices_Gallery", resourceCulture);
            }
        }

        /// <summary>
        /// Выберите фото.
        /// </summary>
        internal static string Title_Gallery {
            get {
                return ResourceManager.GetString("Title_Gallery", resourceCulture);
            }
        }

        /// <summary>
        /// Вы хотите, чтобы покинуть галерею?.
        /// </summary>
        internal static string DialogMsg_AskLeaveGallery {
            get {
                return ResourceManager.GetString("DialogMsg_AskLeaveGallery", resourceCulture);
            }
        }

        /// <summary>
        /// Ошибка в импорте фотографии.
        /// </summary>
        internal static string DialogMsg_PictureImportError {
            get {
                return ResourceManager.GetString("DialogMsg_PictureImportError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Номер детали*.
        /// </summary>
        internal static string InstalltionReportCreate_Label_PartsNo {
            get {
                return ResourceManager.GetString("InstalltionReportCreate_Label_PartsNo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Выбор данных обзора*.
        /// </summary>
        internal static string Title_InspectionName_Disassemble {
            get {
                return ResourceManager.GetString("Title_InspectionName_Disassemble", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Выбор данных обзора (ручной ввод)*.
        /// </summary>
        internal static string Title_InspectionName_ManualDisassemble {
            get {
                return ResourceManager.GetString("Title_InspectionName_ManualDisassemble", resourceCulture);
            }
        }

        internal static string InstalltionReportCreate_DialogMsg_ReportSaveValidation_UnitCode {
            get {
                return ResourceManager.GetString("InstalltionReportCreate_DialogMsg_ReportSaveValidation_UnitCode", resourceCulture);
            }
        }
        
        internal static string InstalltionReportCreate_DialogMsg_ReportSaveValidation_RemovalPartsNo {
            get {
                return ResourceManager.GetString("InstalltionReportCreate_DialogMsg_ReportSaveValidation_RemovalPartsNo", resourceCulture);
            }
        }
        
        internal static string InstalltionReportCreate_DialogMsg_ReportSaveValidation_RemovalPartsSerialNo {
            get {
                return ResourceManager.GetString("InstalltionReportCreate_DialogMsg_ReportSaveValidation_RemovalPartsSerialNo", resourceCulture);
            }
        }
        
        internal static string InstalltionReportCreate_DialogMsg_ReportSaveValidation_InstallPartsNo {
            get {
                return ResourceManager.GetString("InstalltionReportCreate_DialogMsg_ReportSaveValidation_InstallPartsNo", resourceCulture);
            }
        }
        
        internal static string InstalltionReportCreate_DialogMsg_ReportSaveValidation_InstallPartsSerialNo {
            get {
                return ResourceManager.GetString("InstalltionReportCreate_DialogMsg_ReportSaveValidation_InstallPartsSerialNo", resourceCulture);
            }
        }
    }
}
