// Placeholder for the string table of the obfuscator that protected the original build.
// EncryptionAssistant (003_NorviTra) reads some of its strings from it by number; the table itself
// is not part of this source and is not rebuilt here, so every lookup fails with
// NotSupportedException and the job that needs the string stops there.
using System;

namespace vJiGl01UUJfXfNWas3
{
    public static class DyyVDbaRvM1YfIq9il
    {
        public static string KX0HrYNeb(int id)
        {
            throw new NotSupportedException("String " + id + " of the obfuscator's string table is needed, but the table is not part of this source.");
        }
    }
}
