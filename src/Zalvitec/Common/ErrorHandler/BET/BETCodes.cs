/*
 * Holds string constants for back-end tool errors in three static classes with no state or
 * behavior. BackEndToolsHashCodes gives each named condition a fixed 40-character hexadecimal
 * identifier. BackEndToolsKeyCodes holds one lower-case key, and BackEndToolsResponseConstants
 * holds readable text fragments. Nothing here calls anything, so no call order applies and callers
 * only read values. Every member is const, so the C# compiler copies each value into any assembly
 * that uses it, and a changed value reaches those assemblies only after they are rebuilt.
 */
namespace Zalvitec.Common.ErrorHandler.BET
{
    /// <summary>
    /// The values carry no readable meaning, so a mistyped copy of one would still look valid;
    /// referring to the field by name is the only thing in this code that ties an identifier to its
    /// condition.
    /// </summary>
    public static class BackEndToolsHashCodes
    {
        /// <summary>
        /// Related conditions share a name prefix, such as CANT_, CIFS_, FTP_, NFS_, SSH_ or VIX_,
        /// and a new member fits best beside the others of its group so the set stays easy to scan.
        /// </summary>
        public const string ACCEPT_FAILED = "e460b658729c0d4307f5fec997f295558333c252";
        public const string BLKDIR_MISMATCH = "26515401995c525bdc1cec068bf61e4c456c898e";
        public const string CANT_CREATE = "e063eec17e86dcba893d8b467a0b319ed82f4e7f";
        public const string CANT_DELETE = "eb0fce80838050fdda5ea1beeb718b8e5b9074c1";
        public const string CANT_FIND_UUID = "6aaeb88c9fc2df79f3bd0fabb09b038f470b1f79";
        public const string CANT_FIND_PARENT_UUID = "fcc5e708eb019dc261185429903d2b5792fcfd3d";
        public const string CANT_MKDIR = "5474c962746bd61cf3223e52f424cfc4998e8bd2";
        public const string CANT_OPEN = "865b1d45102243cb23a02b6fb56c80f5781a58c8";
        /// <summary>
        /// The _DETAIL variants here and at CANT_READ_DETAIL, CANT_WRITE_DETAIL and SSH_CONN_DETAIL
        /// each have an identifier of their own, so a detailed condition is a separate code rather
        /// than the plain code with something added at run time.
        /// </summary>
        public const string CANT_OPEN_DETAIL = "fdf2a7c2a3a4faeaa497febd1c282730875bb9d2";
        public const string CANT_READ = "68d7bd991568f4307d4523d0ed68b0aa2ccbae1f";
        public const string CANT_READ_DETAIL = "cdfe82dccb9fb043c7f6147c9a96227a89f4f27a";
        public const string CANT_RENAME = "6162184c1d76bf087cf1619652d1d80622d0501d";
        public const string CANT_WRITE = "7a0f2e84af74552c44030c8ba923c8fda62d0d9c";
        public const string CANT_WRITE_DETAIL = "bbc47c45e444bd65483e365a423f437d89811650";
        public const string CIFS_ARGS_INVALID = "8338a1f0e5071a5af3e1e35f8a79ea9a1009385c";
        public const string CIFS_CANT_CONNECT = "159a547069ccb94074aace476b7a1792a0a812d4";
        public const string CIFS_CANT_FORK = "7c755488217358fb6f4fe1bbf46178f6462356b9";
        public const string CIFS_CANT_USE = "53cf7679344cd6dbd4f0b6d6a59b60514eea3277";
        public const string CIFS_STARTUP_FAIL = "928a8e2bd20734d17fc481016333263668a19d86";
        public const string CONFIG_MISMATCH = "b2cf1eaaac29879f1df520dcb175365111617f43";
        public const string CONFIG_TOO_LONG = "8ac95e39edb1ee30a338ee52439d9d305abdd7ae";
        public const string DECRYPT = "e7e371f3f8aa56895e9ad4790a53432f2dbca362";
        public const string DEDUPE_DB_TIMEOUT = "d2cdaf976c3ad66bd80cc32fb8a92b695d16e954";
        public const string DEDUPE_NO_SPLIT = "0a87b0cad65e850de9f4eef5847a78c29db8138c";
        public const string DEST_MISMATCH = "b6be0a7a5a21f727eff1dcd63d4d910ea9d74bb7";
        public const string DEV_SIZE_MISMATCH = "a4905738b2a974808de3848d63c114f1537314d5";
        public const string ENCRYPT = "dc65dfc08b64ac13cf3fcb3e954576bcc619061e";
        public const string FILTER_BLOCKS = "85b374c37abab12dd5e8601e83ee86e95b802a4f";
        public const string FILTER_BLOCKSIZE = "897a22ba7d5be9823415f7215b79491ea4c46c17";
        public const string FILTER_INVALID = "e1ae2e3c7e4a25409095ca255afc0fb3718b8fa4";
        public const string FILTER_NUM = "9e16f08b914ef94ed30f67612cf098eadd784aef";
        public const string FRIENDLY_ARGS = "bb5cde97e6dc7a9a7e087ec35a5ad151d02bd868";
        public const string FTP_ARGS_INVALID = "7b74ae61b6a9dac57cb399f4c89bfe4bac5ebfed";
        public const string FTP_CONN = "03dadb43ad09e537ddad34b0e4b026aa79ae2341";
        public const string FTP_NO_AUTH = "d9d8c681d0fe1597ff441745df408d74218521c0";
        public const string GLOBAL_OR_LOCAL = "c50b7c7d5b6bfe88d560e6116db0e029576249fd";
        /// <summary>
        /// The six GZIP_ members give each named step its own identifier, with the _INIT variants
        /// kept apart from DEFLATE and INFLATE, so a caller can tell which step a code names
        /// without reading any message text.
        /// </summary>
        public const string GZIP_DEFLATE = "20c43f3bd5ce98840056e139e63c19d494565485";
        public const string GZIP_DEFLATE_INIT = "11cabd333476b418b1fb6c3cc13d5d2f40b1ba7d";
        public const string GZIP_INFLATE = "1e0649f5673f7d67dcb1f33301cf587b2b268e10";
        public const string GZIP_INFLATE_INIT = "4ae03c9fe5a1a725dc808f8bf400aee2c5bf0451";
        public const string GZIP_INTERNAL = "a9e9288026154d8d41348ad49853044f74b3bb0e";
        public const string GZIP_MEMORY = "8d12bc6eb44f0ebd0dcb289d2dafad3f0eca4024";
        public const string HASH_INVALID = "4eb554d2ba1623d57a9ca62e3636778ecc82d9ad";
        public const string HASH_LOOKUP = "60de9c0652d377820b48e622c9ffd64611101141";
        public const string HUH_BLOCK_HDR = "f024078a981251a5f87c0b35197e2155c2d28d47";
        public const string HUH_UUID = "8be16d9e270579f6a63dcf64fdb71840d8d1d30a";
        /// <summary>
        /// The trailing underscore is part of this member's name; a reference written as INTERNAL
        /// will not compile because no member of that name exists.
        /// </summary>
        public const string INTERNAL_ = "dfc5d43bee3ee5a2287eb7d1382eed6ddf60d4c0";
        public const string INVALID_BANDWIDTH = "015648f8b29800773fbbb1f62655a2171a19375e";
        public const string INVALID_BLOCKSIZE = "4631a41a2c0bad2c875c4daeaf3e27ed43a258ee";
        public const string INVALID_MAGIC = "af8c0efb155ab49ba42d17c2567cab1977d0a11e";
        public const string INVALID_STATUS_PORT = "c864e47050917c3b669e16cc4f6c38874dd80189";
        public const string INVALID_UUID = "00b74cb7077f329ebea974d2788a1e9633e09b63";
        public const string INVALID_VERSION = "a1070dd5a1deb0a777b757800fd37f2a58d0e682";
        public const string LISTEN = "2147a9e5f9e89b70810c82ff8e12817130d6ca10";
        public const string MODULE_DEPENDENCY = "069f7e67b4221fb6e85b53958c912657fb39f944";
        public const string MULT_XLATOR_LISTS = "c0cd539e560619b0c0e34c7cbdd6903775ba6f4f";
        public const string NEED_BACKUP_MODE = "0ec2dba4b72f0c8f78f5c154408ede8a2d914690";
        public const string NEED_DEVICE = "5ce7ab9c8409a2b87cc9901ff713c1b10026d1f3";
        public const string NEED_FILE = "87daeaf651a1f34205947a662a7bf9472bca28ba";
        public const string NEED_FILE_IO_MODE = "7f146e91490cea59f17006a05456e7f8206bd0de";
        public const string NEED_PARENT = "ec1c174c6b5b04c496d5fdfd1e41f4e068c392d6";
        public const string NEED_UUID = "7787ecd6acbe08124147923dc8e2e16255c99d1f";
        public const string NFS_ARGS_INVALID = "3a06be879c3804dbe524213fbcbbbc27416206ae";
        public const string NFS_CANT_LOOKUP = "bfb15ed84e1cefcb9d137715e9c09cb1a0571949";
        public const string NFS_MOUNTD_BIND = "1c56d42bf28c377e5450b495badbd1485844eb6a";
        public const string NFS_MOUNTD_CONNECT = "04196ff86f6ede1d3826be5390a986d788d162c7";
        public const string NFS_MOUNTD_MOUNT = "cd93af6bffe851bcf09f0642532aca8cd5d6cb30";
        public const string NFS_NFSD_CONNECT = "4ad93ebeb6ce7866ba69f2312617cb03210332a3";
        public const string NO_ARCHIVE = "e9835602d6cda28f142745da350b4abfa0ec2e7d";
        public const string NO_KEY = "7cbdb877a3c15af687476aeeaa472150154ca2fc";
        public const string NO_WORK = "6c5029771b8ed15592352fd4804ef71ad5dc9efd";
        public const string OOM = "174b35fe9374cf070609b22ae0bc83d763d02d29";
        /// <summary>
        /// The six REPL_ members are also grouped by prefix, each with its own identifier, so
        /// adding another REPL_ condition means adding a new constant with a distinct value rather
        /// than reusing one of these.
        /// </summary>
        public const string REPL_CMD = "f42a678c1deeed764b4b003ae22e38b6fa59bc2d";
        public const string REPL_CONFIG_EOF = "0ced71cde1528d786f4070218f034686022c5bcb";
        public const string REPL_MISSING_PARAM = "87a57796e813a6bb643c786d75b66dafbea5ebf6";
        public const string REPL_NUM_SOURCES = "4f8df39bb3dfed141dba6d786c5dc4499f5cb091";
        public const string REPL_NUM_TARGETS = "0383215f9ee8448fa731c9b5b5c995902930baa1";
        public const string REPL_STARTUP = "9a5c052d04cf89f8a6d1c144410e7311f8f5417e";
        public const string S3_NO_AUTH = "fdd1d54ce0381dd093ba9319ed6a7c1f88c59628";
        public const string SFTP_ARGS_INVALID = "a9d7c8b31dc383d722ee4bab0afcbd7a02944b49";
        public const string SFTP_INTERNAL = "97bfecd4b9ee774c86ae0888951248b186719b25";
        public const string SFTP_SESSION = "7362935afef9e3b31e95db757d1b09af342906ed";
        public const string SPLIT_NO_2PC = "7106549f824f5a8150398705a4aae19e1d9965cb";
        public const string SSH_AUTH_INVALID = "b65c343e7902eee3ebd150d7691353b19264c816";
        public const string SSH_CONN = "651e5e951b04e63a7da636149b1a2ab379b4e1ff";
        public const string SSH_CONN_DETAIL = "5e07246abf0a2db82a29ac20fc6dfe740e5336b7";
        public const string SSH_FINGERPRINT = "03dd19ede80b3931a4c933eff2b27bfd717a4878";
        public const string SSH_NO_AUTH = "d7ea47367d30eef89f3f8d1fc1770b9f739fcc0c";
        public const string TOUCH_CREATE = "ec0844161e5099d4684946a721957f8139c0d286";
        public const string TOUCH_DELETE = "50cd820d4c31ee4cc07c1648d003bf1a0502a5e5";
        public const string TOUCH_RENAME = "dcb3b67c8846cfa0651a9d55cb0e70bffd3c6ac8";
        public const string UNIMP = "d229c73a0e635c63e0d12412b9fe4d0dba26079e";
        public const string UNKNOWN_IO = "1adcef2c82d9c819ebedff2568fd99b8a128d327";
        public const string UNKNOWN_XLATOR = "fa7cb01873af42dddd3f13abda3e43efc6627fb2";
        public const string UNUSED_ARGS = "1ba1e054d51fd9152ed9bac496bf9d1ed113d822";
        public const string VCB_NO_AUTH = "f5907d1226e5207b8b9f08d37abd4c4e389b49eb";
        public const string VCB_NO_LAUNCHER = "f291e25b3bb5f7ea5ab65e30b67fec846f4918b3";
        public const string VIX_ARGS_INCOMPLETE = "de3a93d7d20b55246a9ca3ba6bee94f40b1fa980";
        public const string VIX_ARGS_INVALID = "ba428f356bd26a5c562070ef782115706836c2b4";
        public const string VIX_CONNECTION = "4c55a2add4265c1263332a9b9d87cac9e5193a28";
        public const string VIX_CREATE_DISK = "abd6f1b747aba284c003ec4e40824d3426ff50dd";
        public const string VIX_INIT = "652cdf84ba38378297ac8c8ee925f247e9c8c0a2";
        public const string VIX_NO_AUTH = "37e6c4a1887dce85d27a3a1e68630df632440261";
        public const string WIN_IO_ARGS = "a9628f3c636540e4ba80c211791a277bf87d634c";
        public const string WIN_NO_CONN = "d43001f37856a0d44d3f95c8f89c474d34b0e04b";
        /// <summary>
        /// This is the class's last member; a name added after it still follows the same pattern of
        /// a const string field with an opaque value.
        /// </summary>
        public const string WIN_NO_PIPE = "2c502674c5874557a61d99d187a968a15d81b765";
    }

    // key codes are monitor_cant_bind
    public static class BackEndToolsKeyCodes
    {
        /// <summary>
        /// Unlike the identifiers above, this value is the field name in lower case, so it reads as
        /// text wherever it appears. A member with the same name in BackEndToolsResponseConstants
        /// holds different text, so the class name decides which value a reference gets.
        /// </summary>
        public const string MONITOR_CANT_BIND = "monitor_cant_bind";
    }

    /// <summary>
    /// These values are readable fragments rather than identifiers, and several contain spaces,
    /// brackets or punctuation, so any change to their exact spelling, spacing or case changes the
    /// text they represent.
    /// </summary>
    public static class BackEndToolsResponseConstants
    {
        /// <summary>
        /// This shares its member name with BackEndToolsKeyCodes.MONITOR_CANT_BIND but not its
        /// value; a file that imports both classes with using static would find the bare name
        /// ambiguous and fail to compile.
        /// </summary>
        public const string MONITOR_CANT_BIND = "status daemon couldn't bind";
        /// <summary>
        /// The square brackets are part of the value, so this is the seven-character text
        /// "[error]", not the five-letter word alone.
        /// </summary>
        public const string VDDK_ERROR = "[error]";
        /// <summary>
        /// This is the only member of this class whose value is exactly its own name.
        /// </summary>
        public const string STATUS_ACCESS_VIOLATION = "STATUS_ACCESS_VIOLATION";
        /// <summary>
        /// This value and the next both start with "RETRY " followed by a different word, so a test
        /// for only the "RETRY" prefix treats them alike, while a test for equality with the whole
        /// string tells them apart.
        /// </summary>
        public const string ABORTED_OPERATION = "RETRY aborted operation aborted";
        public const string TIMEDOUT_OPERATION = "RETRY timedout operation timed out";
        /// <summary>
        /// The value is three question marks, the only one in this class with no letters, so it
        /// cannot equal or begin any other value listed here.
        /// </summary>
        public const string UNKNOWN_BET_ERROR = "???";
    }

}
