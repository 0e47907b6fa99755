#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace DeepL.PB.DocumentTranslation.Common {

  #region Enums
  /// <summary>
  /// Each member's number is its wire value, so changing or reusing a number would make data
  /// written earlier read back as another language; new languages need fresh numbers, as Nb takes
  /// 33 after Uk at 32.
  /// </summary>
  public enum TranslationLanguage {
    /// <summary>
    /// Unspecified is 0, the proto3 default, so a message that never sets its language reads back
    /// as Unspecified rather than En.
    /// </summary>
    [pbr::OriginalName("TRANSLATION_LANGUAGE_UNSPECIFIED")] Unspecified = 0,
    [pbr::OriginalName("TRANSLATION_LANGUAGE_EN")] En = 1,
    [pbr::OriginalName("TRANSLATION_LANGUAGE_DE")] De = 2,
    [pbr::OriginalName("TRANSLATION_LANGUAGE_FR")] Fr = 3,
    [pbr::OriginalName("TRANSLATION_LANGUAGE_ES")] Es = 4,
    [pbr::OriginalName("TRANSLATION_LANGUAGE_PT")] Pt = 5,
    [pbr::OriginalName("TRANSLATION_LANGUAGE_IT")] It = 6,
    [pbr::OriginalName("TRANSLATION_LANGUAGE_NL")] Nl = 7,
    [pbr::OriginalName("TRANSLATION_LANGUAGE_PL")] Pl = 8,
    [pbr::OriginalName("TRANSLATION_LANGUAGE_RU")] Ru = 9,
    [pbr::OriginalName("TRANSLATION_LANGUAGE_ZH")] Zh = 10,
    [pbr::OriginalName("TRANSLATION_LANGUAGE_JA")] Ja = 11,
    /// <summary>
    /// Regional variants such as PtBr and PtPt, or EnUs and EnGb at 14 and 15, are separate members
    /// with nothing here tying them to plain Pt or En, so comparisons treat them as different
    /// languages.
    /// </summary>
    [pbr::OriginalName("TRANSLATION_LANGUAGE_PT_BR")] PtBr = 12,
    [pbr::OriginalName("TRANSLATION_LANGUAGE_PT_PT")] PtPt = 13,
    [pbr::OriginalName("TRANSLATION_LANGUAGE_EN_US")] EnUs = 14,
    [pbr::OriginalName("TRANSLATION_LANGUAGE_EN_GB")] EnGb = 15,
    [pbr::OriginalName("TRANSLATION_LANGUAGE_BG")] Bg = 16,
    [pbr::OriginalName("TRANSLATION_LANGUAGE_CS")] Cs = 17,
    [pbr::OriginalName("TRANSLATION_LANGUAGE_DA")] Da = 18,
    [pbr::OriginalName("TRANSLATION_LANGUAGE_EL")] El = 19,
    [pbr::OriginalName("TRANSLATION_LANGUAGE_ET")] Et = 20,
    [pbr::OriginalName("TRANSLATION_LANGUAGE_FI")] Fi = 21,
    [pbr::OriginalName("TRANSLATION_LANGUAGE_HU")] Hu = 22,
    [pbr::OriginalName("TRANSLATION_LANGUAGE_LT")] Lt = 23,
    [pbr::OriginalName("TRANSLATION_LANGUAGE_LV")] Lv = 24,
    [pbr::OriginalName("TRANSLATION_LANGUAGE_RO")] Ro = 25,
    [pbr::OriginalName("TRANSLATION_LANGUAGE_SK")] Sk = 26,
    [pbr::OriginalName("TRANSLATION_LANGUAGE_SL")] Sl = 27,
    [pbr::OriginalName("TRANSLATION_LANGUAGE_SV")] Sv = 28,
    [pbr::OriginalName("TRANSLATION_LANGUAGE_ID")] Id = 29,
    [pbr::OriginalName("TRANSLATION_LANGUAGE_TR")] Tr = 30,
    [pbr::OriginalName("TRANSLATION_LANGUAGE_UK")] Uk = 31,
    [pbr::OriginalName("TRANSLATION_LANGUAGE_KO")] Ko = 32,
    [pbr::OriginalName("TRANSLATION_LANGUAGE_NB")] Nb = 33,
  }

  #endregion

}

#endregion Designer generated code
