/*
 * Marks malformed section text; it carries no message, so callers catch it only to reject the
 * input.
 */
namespace GalvoLin.Src.IO.DataMailIO {
    using System;
    public class SectionParseException : Exception {
        public SectionParseException() : base() {
        }
    }
}
