/*
 * Builds a JavaScript statement that calls a named function on the web app interface, for a caller
 * to execute. GetFunctionScript writes the interface getter and function name, then turns each
 * argument into a JS literal: null and booleans become keywords, strings are escaped and quoted,
 * and anything else goes through camelCase JSON, with a logged fallback to invariant-culture text.
 */
using System;
using System.Linq;
using System.Reactive.Linq;
using System.Text;
using DeepL.Utilities.Extensions;
using DeepL.Utilities.Logging;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace DeepL.ViewModels.Translator
{
    /// <summary>
    /// Formats a call to the web app JS interface into a JS string you can execute.
    /// </summary>
    internal class FunctionScriptFormatter
    {
        private const string stringDelimiter = "\"";
        private const string parameterSeparator = ", ";

        private readonly string appInterfaceGetter;
        private readonly ILogger logger;

        private readonly JsonTextEscaper escaper = new JsonTextEscaper();

        public FunctionScriptFormatter(string appInterfaceGetter, ILogger logger)
        {
            this.appInterfaceGetter = appInterfaceGetter;
            this.logger = logger;
        }

        public string GetFunctionScript(string functionName, params object[] parameters)
        {
            // With appInterfaceGetter "window.app" and functionName "translate", the builder
            // starts as "window.app.translate(".
            var builder = new StringBuilder().AppendFormat("{0}.{1}(", appInterfaceGetter, functionName);
            // The second callback appends the ", " separator.
            parameters.ForEach(item => builder.Append(GetJavascriptParameterAsString(item)), () => builder.Append(parameterSeparator));
            builder.Append(");");
            return builder.ToString();
        }

        private string GetJavascriptParameterAsString(object value)
        {
            // Checked before the switch so null yields the JS keyword and never reaches
            // TryConvertToJson, whose catch calls value.GetType().
            if (value == null)
            {
                return "null";
            }
            switch (value)
            {
                case string s:
                    return stringDelimiter + escaper.Escape(s) + stringDelimiter;
                case bool b:
                    // Spelled out because bool.ToString gives "True"/"False", which are not JS
                    // literals.
                    return b ? "true" : "false";
                default:
                    return TryConvertToJson(value);
            }
        }

        /// <summary>
        /// A C# property such as SourceLang is emitted as sourceLang.
        /// </summary>
        private static readonly JsonSerializerSettings serializerSettings = new JsonSerializerSettings
        {
            ContractResolver = new CamelCasePropertyNamesContractResolver()
        };

        private string TryConvertToJson(object value)
        {
            try
            {
                return JsonConvert.SerializeObject(value, serializerSettings);
            }
            catch (Exception e)
            {
                logger.Error("Could not serialize object of type '{ValueType}' to json string: {Exception}", value.GetType(), e);
                // Invariant culture keeps the text locale-independent, e.g. 1.5 stays "1.5" rather
                // than "1,5".
                return string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}", value);
            }
        }
    }
}
