/*
 * Joins a mandatory line and an optional line with the platform newline, returning the mandatory
 * line alone when the optional one is null or empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Quint4Configurator.Tools
{
    internal class AppSummaryBuilder
    {
        public static string Build(string mandatoryLine, string optionalLine)
        {
            if(String.IsNullOrEmpty(optionalLine))
            {
                return mandatoryLine;
            }
            return String.Join(Environment.NewLine, new List<string> {mandatoryLine, optionalLine});
        }
    }
}
