/*
 * Bit flags that combine, e.g. AES | GZIP is 3; Passthru equals None.
 */
using System;

namespace Zalvitec.BET.ESXHost.Types
{
    [Flags]
    [Serializable]
    public enum TranslatorTypes
    {
        None = 0,
        AES = 1<<0,
        GZIP = 1<<1,
        LZO = 1<<2,
        Encryptor = AES,
        Compressor = GZIP,
        Passthru = None
    }
}
