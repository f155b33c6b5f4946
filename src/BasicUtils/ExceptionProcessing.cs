using System;
using System.Collections.Generic;

namespace BasicUtils
{
    public static class ExceptionProcessing
    {
        /// <summary>
        /// The messages of an exception and of its inner exceptions, one a line, outermost first.
        /// Null gives an empty string.
        /// </summary>
        public static string ExtractMessage(Exception e)
        {
            var poruke = new List<string>();
            for (var ex = e; ex != null; ex = ex.InnerException)
            {
                poruke.Add(ex.Message);
            }
            return string.Join(Environment.NewLine, poruke);
        }
    }
}
