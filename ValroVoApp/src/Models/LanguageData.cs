/*
 * Describes one UI language as a display name plus a code, and supplies the fixed list of
 * languages the app offers. GetSupportedLanguages builds that list from resource strings on each
 * call, so callers get fresh objects they can change without affecting later calls.
 */
using System.Collections.Generic;
using ValroVo.App.Properties;

namespace ValroVo.App.Models
{
    public class LanguageData
    {
        /// <summary>
        /// Plain auto-properties that raise no change notification, unlike the BaseModel-derived
        /// models. The initializers below set both at creation.
        /// </summary>
        public string Name { get; set; }
        public string Code { get; set; }

        /// <summary>
        /// Returns a new nine-element array in a fixed order, with English first, and the order
        /// here is the order any list bound to the result shows. Names and codes are read from
        /// Resources at call time and nothing is cached, so each call reflects the resource values
        /// current at that moment.
        /// </summary>
        public static IEnumerable<LanguageData> GetSupportedLanguages()
        {
            return new[]
                   {
                       new LanguageData
                       {
                           Name = Resources.EnglishLanguage,
                           Code = Resources.EnglishLanguageCode
                       },
                       new LanguageData
                       {
                           Name = Resources.KoreanLanguage,
                           Code = Resources.KoreanLanguageCode
                       },
                       new LanguageData
                       {
                           Name = Resources.FrenchLanguage,
                           Code = Resources.FrenchLanguageCode
                       },
                       new LanguageData
                       {
                           Name = Resources.ItalianLanguage,
                           Code = Resources.ItalianLanguageCode
                       },
                       new LanguageData
                       {
                           Name = Resources.GermanLanguage,
                           Code = Resources.GermanLanguageCode
                       },
                       new LanguageData
                       {
                           Name = Resources.SpanishLanguage,
                           Code = Resources.SpanishLanguageCode
                       },
                       new LanguageData
                       {
                           Name = Resources.RussianLanguage,
                           Code = Resources.RussianLanguageCode
                       },
                       new LanguageData
                       {
                           Name = Resources.ChineseLanguage,
                           Code = Resources.ChineseLanguageCode
                       },
                       new LanguageData
                       {
                           Name = Resources.HongKongLanguage,
                           Code = Resources.HongKongLanguageCode
                       },
                   };
        }
    }
}
