/*
 * Describes a utility package by its base path, embedded file name and tar path, plus a readable
 * file stream.
 */
using System.IO;

namespace Zalvitec.BET.Interfaces
{
    public interface IVaUtilityPackage
    {
        string UtilityBasePath { get; }
        Stream GetUtilityFileStream();

        string UtilityEmbeddedFileName { get; }
        string UtilityTarFilePath { get; }
    }
}
