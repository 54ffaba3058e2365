/*
 * Kinds of profile edit: create new, copy existing, or rename.
 */
using System.Windows.Forms;

namespace eDocPluginPdfSecurity
{
    public enum profileAction
    {
        newProfile,
        copyProfile,
        renameProfile
    };
}
