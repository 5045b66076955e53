/*
 * Splits a command line on spaces but keeps double-quoted pieces that contain spaces together as
 * one argument, with the quotes removed. The line is first split on single spaces with empty
 * entries dropped. Each piece then goes, in order, to AddArgument. That method either emits the
 * piece at once or collects it in currentArgument until a piece containing a quote closes the
 * group. Because pieces are rejoined with single spaces, a run of spaces inside quotes shrinks to
 * one space.
 */
using System;
using System.Collections.Generic;
using System.Linq;


namespace Melrefen.Common.StringTools
{
    public class SplitStartupArguments
    {
        private List<string> argumentList = new List<string>();
        private string currentArgument = string.Empty;
        private char splitChar = ' ';
        private char concatMarker = '"';

        private SplitStartupArguments(string commandLineArguments)
        {
            var arguments = commandLineArguments.Split(new[] { splitChar }, StringSplitOptions.RemoveEmptyEntries);
            foreach (var argument in arguments)
            {
                AddArgument(argument);
            }
        }

        /// <summary>
        /// Example: a "b c" d splits into a, "b, c", d and yields a, b c, d. Empty input yields an
        /// empty array.
        /// </summary>
        public static string[] SplitArguments(string commandLineArguments)
        {
            var splitter = new SplitStartupArguments(commandLineArguments);
            // An opening quote that is never closed leaves its text in currentArgument, and that
            // text is not added to the result.
            return splitter.argumentList.ToArray();
        }

        private void AddArgument(string argument)
        {
            if (IsStartOfNewArgument())
            {
                // A piece with exactly one quote opens a group. A piece with zero or two quotes,
                // such as "x", is complete and only has its quotes stripped.
                if (IsStartOfPartialArgument(argument))
                {
                    currentArgument = argument;
                }
                else
                {
                    argumentList.Add(argument.Replace(concatMarker.ToString(), string.Empty));
                }
            }
            else
            {
                if (IsEndOfPartialArgument(argument))
                {
                    CompletePartialString(argument);
                    argumentList.Add(currentArgument.Replace(concatMarker.ToString(), string.Empty));
                    currentArgument = string.Empty;
                }
                else
                {
                    currentArgument += splitChar + argument;
                }
            }
        }

        private bool IsStartOfNewArgument()
        {
            return currentArgument.Equals(string.Empty);
        }

        private bool IsStartOfPartialArgument(string argument)
        {
            return argument.Count(x => x.Equals(concatMarker)) == 1;
        }

        private bool IsEndOfPartialArgument(string argument)
        {
            return argument.Contains(concatMarker);
        }

        /// <summary>
        /// Keeps only the text before the first quote of the closing piece; for example, c"x
        /// contributes c and the x is dropped.
        /// </summary>
        private void CompletePartialString(string argument)
        {
            var consumeSplitCharIndex = argument.IndexOf(concatMarker);
            currentArgument += splitChar + argument.Substring(0, consumeSplitCharIndex);
        }
    }
}
