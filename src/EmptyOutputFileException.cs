/*
 * Signals that a helper process left no output file, or an empty one.
 */
using System;

namespace MelraNix
{
    public class EmptyOutputFileException : Exception
    {
        public EmptyOutputFileException()
            : base("Output File not found or empty")
        {
        }
    }
}
