/*
 * Carries an error as a data contract of reason, code and status number, built from an exception.
 * A protocol exception's message is parsed by a regular expression, and any other exception gives
 * its message and a shortened type name.
 */
using System;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.Text.RegularExpressions;

namespace Ralberel.Zalsalor
{
    [Serializable]
    [DataContract(Namespace = Consts.Namespace)]
    public class Fault
    {
        [DataMember]
        public string Reason { get; set; }

        [DataMember]
        public string Code { get; set; }

        [DataMember]
        public int StatusCode { get; set; }

        /// <summary>
        /// Non-protocol exceptions keep StatusCode 0 and drop "Exception" from the type name, so
        /// InvalidOperationException gives Code "InvalidOperation".
        /// </summary>
        public static Fault FromException(Exception e)
        {
            var protocolException = e as ProtocolException;
            return protocolException == null
                            ? new Fault
                                  {
                                      Reason = e.Message,
                                      Code = e.GetType().Name.Replace("Exception", string.Empty)
                                  }
                            : FromProtocolException(protocolException);
        }

        /// <summary>
        /// Takes the first digit run, an optional ")" and whitespace, then a lazy reason that ends
        /// at " [code" or at an optional final period. "(404) Not Found [Missing]" gives 404, "Not
        /// Found" and "Missing", while "(500) Server Error." leaves Code empty.
        /// </summary>
        private static readonly Regex _faultExtractor =
            new Regex(@"(?'StatusCode'\d+)\)?\s(?'Reason'.+?)?(\s\[(?'Code'[^\]]+)|\.?$)",
                      RegexOptions.Compiled | RegexOptions.ExplicitCapture | RegexOptions.CultureInvariant);

        /// <summary>
        /// A message without a status number is kept whole as the reason.
        /// </summary>
        private static Fault FromProtocolException(ProtocolException error)
        {
            Match match = _faultExtractor.Match(error.Message);
            if (!match.Success)
                return new Fault { Reason = error.Message, Code = "Protocol" };
            return new Fault
                            {
                                StatusCode = int.Parse(match.Groups["StatusCode"].Value),
                                Code = match.Groups["Code"].Value,
                                Reason = match.Groups["Reason"].Value
                            };
        }

        #region Lame ToString override ...

        public override string ToString()
        {
            return string.Format("{0} ({1}): {2}", Code, StatusCode, Reason);
        }

        #endregion
    }
}
