// Stand-in for the texts class that the MrMeeseeks.ResXToViewModelGenerator source generator
// generates from Texts.resx (051_DeepLViewModels/src/Texts/Texts.resx): a property a key, read for
// one culture from the resx that is embedded in this assembly.
using System.Globalization;
using System.Resources;

namespace DeepL.NativeApps.Windows.Texts;

/// <summary>
/// The texts of one culture; a key the culture lacks falls back to the English of Texts.resx.
/// </summary>
public sealed class Texts
{
    private static readonly ResourceManager ResourceManager = new(typeof(Texts).FullName, typeof(Texts).Assembly);

    private readonly CultureInfo cultureInfo;

    public Texts(CultureInfo cultureInfo)
    {
        this.cultureInfo = cultureInfo;
    }

    /// <returns>The text of the key, or null when Texts.resx has no such key.</returns>
    public string GetTextByKey(string key) => ResourceManager.GetString(key, cultureInfo);

    public string app_cefError_bold => GetTextByKey(nameof(app_cefError_bold));
    public string app_cefError_signUp => GetTextByKey(nameof(app_cefError_signUp));
    public string app_new_version_restart => GetTextByKey(nameof(app_new_version_restart));
    public string app_upgradeToPro => GetTextByKey(nameof(app_upgradeToPro));
    public string blockUsage_text => GetTextByKey(nameof(blockUsage_text));
    public string closeDialog_quit => GetTextByKey(nameof(closeDialog_quit));
    public string closeDialog_runInBackground => GetTextByKey(nameof(closeDialog_runInBackground));
    public string closeDialog_saveChoice => GetTextByKey(nameof(closeDialog_saveChoice));
    public string closeDialog_text => GetTextByKey(nameof(closeDialog_text));
    public string closeDialog_title => GetTextByKey(nameof(closeDialog_title));
    public string deepl => GetTextByKey(nameof(deepl));
    public string dialog_cancel => GetTextByKey(nameof(dialog_cancel));
    public string dialog_ok => GetTextByKey(nameof(dialog_ok));
    public string dialog_password => GetTextByKey(nameof(dialog_password));
    public string dialog_username => GetTextByKey(nameof(dialog_username));
    public string doctrans_billing_current => GetTextByKey(nameof(doctrans_billing_current));
    public string doctrans_detect_language => GetTextByKey(nameof(doctrans_detect_language));
    public string doctrans_document_not_found => GetTextByKey(nameof(doctrans_document_not_found));
    public string doctrans_drag_area_text_generic => GetTextByKey(nameof(doctrans_drag_area_text_generic));
    public string doctrans_drag_area_text_generic_bold1 => GetTextByKey(nameof(doctrans_drag_area_text_generic_bold1));
    public string doctrans_drag_area_text_generic_bold2 => GetTextByKey(nameof(doctrans_drag_area_text_generic_bold2));
    public string doctrans_error_download_failed => GetTextByKey(nameof(doctrans_error_download_failed));
    public string doctrans_error_extension_not_supported => GetTextByKey(nameof(doctrans_error_extension_not_supported));
    public string doctrans_error_file_too_big => GetTextByKey(nameof(doctrans_error_file_too_big));
    public string doctrans_error_inflight_limit_reached => GetTextByKey(nameof(doctrans_error_inflight_limit_reached));
    public string doctrans_error_invalid_glossary => GetTextByKey(nameof(doctrans_error_invalid_glossary));
    public string doctrans_error_languages_equal => GetTextByKey(nameof(doctrans_error_languages_equal));
    public string doctrans_error_needMoreTranslations => GetTextByKey(nameof(doctrans_error_needMoreTranslations));
    public string doctrans_error_needUpgrade => GetTextByKey(nameof(doctrans_error_needUpgrade));
    public string doctrans_error_needUpgrade_description => GetTextByKey(nameof(doctrans_error_needUpgrade_description));
    public string doctrans_error_onlyTranslationsLeft => GetTextByKey(nameof(doctrans_error_onlyTranslationsLeft));
    public string doctrans_error_selectFewerDocuments => GetTextByKey(nameof(doctrans_error_selectFewerDocuments));
    public string doctrans_error_too_many_nonDownloaded_documents => GetTextByKey(nameof(doctrans_error_too_many_nonDownloaded_documents));
    public string doctrans_error_too_many_translations_at_once => GetTextByKey(nameof(doctrans_error_too_many_translations_at_once));
    public string doctrans_extract_text => GetTextByKey(nameof(doctrans_extract_text));
    public string doctrans_file_too_large_generic => GetTextByKey(nameof(doctrans_file_too_large_generic));
    public string doctrans_file_too_large_generic_free => GetTextByKey(nameof(doctrans_file_too_large_generic_free));
    public string doctrans_file_too_large_pdf_free => GetTextByKey(nameof(doctrans_file_too_large_pdf_free));
    public string doctrans_file_too_large_upgrade => GetTextByKey(nameof(doctrans_file_too_large_upgrade));
    public string doctrans_formality_for_free_info_text => GetTextByKey(nameof(doctrans_formality_for_free_info_text));
    public string doctrans_formality_for_free_info_text_proUser => GetTextByKey(nameof(doctrans_formality_for_free_info_text_proUser));
    public string doctrans_glossary => GetTextByKey(nameof(doctrans_glossary));
    public string doctrans_glossary_none => GetTextByKey(nameof(doctrans_glossary_none));
    public string doctrans_learn_more => GetTextByKey(nameof(doctrans_learn_more));
    public string doctrans_pdf_privacy => GetTextByKey(nameof(doctrans_pdf_privacy));
    public string doctrans_pdf_saved => GetTextByKey(nameof(doctrans_pdf_saved));
    public string doctrans_pdf_saved_fail => GetTextByKey(nameof(doctrans_pdf_saved_fail));
    public string doctrans_pdf_saved_undo => GetTextByKey(nameof(doctrans_pdf_saved_undo));
    public string doctrans_pdf_strategy => GetTextByKey(nameof(doctrans_pdf_strategy));
    public string doctrans_pdf_strategy_documentTranslate => GetTextByKey(nameof(doctrans_pdf_strategy_documentTranslate));
    public string doctrans_pdf_strategy_ocr => GetTextByKey(nameof(doctrans_pdf_strategy_ocr));
    public string doctrans_pdf_strategy_savePreference => GetTextByKey(nameof(doctrans_pdf_strategy_savePreference));
    public string doctrans_pdf_teamAdminRestriction => GetTextByKey(nameof(doctrans_pdf_teamAdminRestriction));
    public string doctrans_pdf_teamAdminRestriction_settings => GetTextByKey(nameof(doctrans_pdf_teamAdminRestriction_settings));
    public string doctrans_pdf_teamRestriction => GetTextByKey(nameof(doctrans_pdf_teamRestriction));
    public string doctrans_pdf_writtenAuthorization => GetTextByKey(nameof(doctrans_pdf_writtenAuthorization));
    public string doctrans_pdf_writtenAuthorization_sales => GetTextByKey(nameof(doctrans_pdf_writtenAuthorization_sales));
    public string doctrans_pro_upgrade => GetTextByKey(nameof(doctrans_pro_upgrade));
    public string doctrans_select_target_folder => GetTextByKey(nameof(doctrans_select_target_folder));
    public string doctrans_select_target_folder_error => GetTextByKey(nameof(doctrans_select_target_folder_error));
    public string doctrans_translating => GetTextByKey(nameof(doctrans_translating));
    public string doctrans_translating_long => GetTextByKey(nameof(doctrans_translating_long));
    public string doctrans_translating_veryLong => GetTextByKey(nameof(doctrans_translating_veryLong));
    public string doctrans_translation_error => GetTextByKey(nameof(doctrans_translation_error));
    public string documents_error_client_downloadFailed => GetTextByKey(nameof(documents_error_client_downloadFailed));
    public string documents_error_client_fileSizeZero => GetTextByKey(nameof(documents_error_client_fileSizeZero));
    public string documents_error_client_permissionDenied => GetTextByKey(nameof(documents_error_client_permissionDenied));
    public string documents_error_client_uploadFailed => GetTextByKey(nameof(documents_error_client_uploadFailed));
    public string documents_error_fileType_proOnly => GetTextByKey(nameof(documents_error_fileType_proOnly));
    public string documents_error_translation_failedToOpen => GetTextByKey(nameof(documents_error_translation_failedToOpen));
    public string documents_error_translation_internal => GetTextByKey(nameof(documents_error_translation_internal));
    public string documents_error_translation_languageIsNotSupported => GetTextByKey(nameof(documents_error_translation_languageIsNotSupported));
    public string documents_error_translation_pdfEncrypted => GetTextByKey(nameof(documents_error_translation_pdfEncrypted));
    public string documents_error_translation_teamResourceExhausted => GetTextByKey(nameof(documents_error_translation_teamResourceExhausted));
    public string documents_error_translation_tooLargeParagraph => GetTextByKey(nameof(documents_error_translation_tooLargeParagraph));
    public string documents_error_translation_tooManyCharacters_free => GetTextByKey(nameof(documents_error_translation_tooManyCharacters_free));
    public string documents_error_translation_tooManyCharacters_pro => GetTextByKey(nameof(documents_error_translation_tooManyCharacters_pro));
    public string documents_error_translation_tooManyErrorsInDocument => GetTextByKey(nameof(documents_error_translation_tooManyErrorsInDocument));
    public string documents_error_translation_unsupportedEncoding => GetTextByKey(nameof(documents_error_translation_unsupportedEncoding));
    public string documents_error_translation_xliffIssue => GetTextByKey(nameof(documents_error_translation_xliffIssue));
    public string documents_open_button => GetTextByKey(nameof(documents_open_button));
    public string documents_remove_button => GetTextByKey(nameof(documents_remove_button));
    public string documents_retry_button => GetTextByKey(nameof(documents_retry_button));
    public string documents_startTranslation_button => GetTextByKey(nameof(documents_startTranslation_button));
    public string download_failed => GetTextByKey(nameof(download_failed));
    public string download_finished => GetTextByKey(nameof(download_finished));
    public string download_show => GetTextByKey(nameof(download_show));
    public string error_system_text => GetTextByKey(nameof(error_system_text));
    public string error_system_title => GetTextByKey(nameof(error_system_title));
    public string formality_formal => GetTextByKey(nameof(formality_formal));
    public string formality_formalInformal => GetTextByKey(nameof(formality_formalInformal));
    public string formality_informal => GetTextByKey(nameof(formality_informal));
    public string formality_koreanJapaneseWarning => GetTextByKey(nameof(formality_koreanJapaneseWarning));
    public string formality_plain => GetTextByKey(nameof(formality_plain));
    public string formality_polite => GetTextByKey(nameof(formality_polite));
    public string formality_politePlain => GetTextByKey(nameof(formality_politePlain));
    public string free_version_footer_text => GetTextByKey(nameof(free_version_footer_text));
    public string inactiveSubscription_text => GetTextByKey(nameof(inactiveSubscription_text));
    public string insert_not_possible_description => GetTextByKey(nameof(insert_not_possible_description));
    public string insert_not_possible_title => GetTextByKey(nameof(insert_not_possible_title));
    public string logoutBanner_loggedOut => GetTextByKey(nameof(logoutBanner_loggedOut));
    public string ocr_pdf_failed => GetTextByKey(nameof(ocr_pdf_failed));
    public string ocr_pdf_process => GetTextByKey(nameof(ocr_pdf_process));
    public string proBanner_loggedIn => GetTextByKey(nameof(proBanner_loggedIn));
    public string proBanner_loggedIn_bold => GetTextByKey(nameof(proBanner_loggedIn_bold));
    public string proxy_user_credentials_needed => GetTextByKey(nameof(proxy_user_credentials_needed));
    public string quicktranslate_close => GetTextByKey(nameof(quicktranslate_close));
    public string quicktranslate_copy => GetTextByKey(nameof(quicktranslate_copy));
    public string quicktranslate_deactivate => GetTextByKey(nameof(quicktranslate_deactivate));
    public string quicktranslate_error_generic => GetTextByKey(nameof(quicktranslate_error_generic));
    public string quicktranslate_error_promotion_anonymous => GetTextByKey(nameof(quicktranslate_error_promotion_anonymous));
    public string quicktranslate_error_promotion_anonymous_bold => GetTextByKey(nameof(quicktranslate_error_promotion_anonymous_bold));
    public string quicktranslate_error_promotion_free => GetTextByKey(nameof(quicktranslate_error_promotion_free));
    public string quicktranslate_error_promotion_free_bold => GetTextByKey(nameof(quicktranslate_error_promotion_free_bold));
    public string quicktranslate_error_textTooLong => GetTextByKey(nameof(quicktranslate_error_textTooLong));
    public string quicktranslate_error_textTooLong_characters => GetTextByKey(nameof(quicktranslate_error_textTooLong_characters));
    public string quicktranslate_login => GetTextByKey(nameof(quicktranslate_login));
    public string quicktranslate_nudge_text => GetTextByKey(nameof(quicktranslate_nudge_text));
    public string quicktranslate_replace => GetTextByKey(nameof(quicktranslate_replace));
    public string quickTranslate_replace_notEditable => GetTextByKey(nameof(quickTranslate_replace_notEditable));
    public string quicktranslate_retry => GetTextByKey(nameof(quicktranslate_retry));
    public string quickTranslate_textTooLong => GetTextByKey(nameof(quickTranslate_textTooLong));
    public string signUp_successPage_description => GetTextByKey(nameof(signUp_successPage_description));
    public string signUp_successPage_description_bold1 => GetTextByKey(nameof(signUp_successPage_description_bold1));
    public string signUp_successPage_description_bold2 => GetTextByKey(nameof(signUp_successPage_description_bold2));
    public string speech_documents_chooseSourceLanguage => GetTextByKey(nameof(speech_documents_chooseSourceLanguage));
    public string speech_documents_chooseSourceLanguageAuto => GetTextByKey(nameof(speech_documents_chooseSourceLanguageAuto));
    public string speech_documents_chooseTargetLanguage => GetTextByKey(nameof(speech_documents_chooseTargetLanguage));
    public string tabPromotion_dataSecurity => GetTextByKey(nameof(tabPromotion_dataSecurity));
    public string tabPromotion_freeVersion => GetTextByKey(nameof(tabPromotion_freeVersion));
    public string tabPromotion_useFreeTranslator => GetTextByKey(nameof(tabPromotion_useFreeTranslator));
    public string timespan_day_more => GetTextByKey(nameof(timespan_day_more));
    public string timespan_day_one => GetTextByKey(nameof(timespan_day_one));
    public string timespan_hour_more => GetTextByKey(nameof(timespan_hour_more));
    public string timespan_hour_one => GetTextByKey(nameof(timespan_hour_one));
    public string timespan_justNow => GetTextByKey(nameof(timespan_justNow));
    public string timespan_minute_more => GetTextByKey(nameof(timespan_minute_more));
    public string timespan_minute_one => GetTextByKey(nameof(timespan_minute_one));
    public string timespan_week_more => GetTextByKey(nameof(timespan_week_more));
    public string timespan_week_one => GetTextByKey(nameof(timespan_week_one));
    public string try_pro_for_free => GetTextByKey(nameof(try_pro_for_free));
    public string try_pro_short => GetTextByKey(nameof(try_pro_short));
    public string voicePage_benefit_languages => GetTextByKey(nameof(voicePage_benefit_languages));
    public string voicePage_conversations_benefit1 => GetTextByKey(nameof(voicePage_conversations_benefit1));
    public string voicePage_conversations_benefit2 => GetTextByKey(nameof(voicePage_conversations_benefit2));
    public string voicePage_conversations_benefit3 => GetTextByKey(nameof(voicePage_conversations_benefit3));
    public string voicePage_conversations_description => GetTextByKey(nameof(voicePage_conversations_description));
    public string voicePage_conversations_eyebrow => GetTextByKey(nameof(voicePage_conversations_eyebrow));
    public string voicePage_conversations_title => GetTextByKey(nameof(voicePage_conversations_title));
    public string voicePage_download_button => GetTextByKey(nameof(voicePage_download_button));
    public string voicePage_download_text => GetTextByKey(nameof(voicePage_download_text));
    public string voicePage_download_title => GetTextByKey(nameof(voicePage_download_title));
    public string voicePage_heading => GetTextByKey(nameof(voicePage_heading));
    public string voicePage_meetings_benefit1 => GetTextByKey(nameof(voicePage_meetings_benefit1));
    public string voicePage_meetings_benefit2 => GetTextByKey(nameof(voicePage_meetings_benefit2));
    public string voicePage_meetings_benefit3 => GetTextByKey(nameof(voicePage_meetings_benefit3));
    public string voicePage_meetings_description => GetTextByKey(nameof(voicePage_meetings_description));
    public string voicePage_meetings_eyebrow => GetTextByKey(nameof(voicePage_meetings_eyebrow));
    public string voicePage_meetings_title => GetTextByKey(nameof(voicePage_meetings_title));
    public string voicePage_tryNow_button => GetTextByKey(nameof(voicePage_tryNow_button));
    public string voicePage_tryNow_text => GetTextByKey(nameof(voicePage_tryNow_text));
    public string voicePage_tryNow_title => GetTextByKey(nameof(voicePage_tryNow_title));
    public string windows_admin => GetTextByKey(nameof(windows_admin));
}
