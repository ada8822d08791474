/*
 * Immutable result of saving a catalog. It holds the catalog id, the partition index, the stub
 * file name and any error text, all fixed by the constructor.
 */
using System;

namespace Zalvitec.ixleVan.Facade.DTO
{
    [Serializable]
    public class CatalogSaveResultsDTO
    {
        private readonly Guid _catalogId;
        private readonly int _partitionIndex;
        /// <summary>
        /// Backs the ErrorMessage property. The field's plural name and the property's singular
        /// name refer to the same text.
        /// </summary>
        private readonly string _errorMessages;
        private readonly string _stubFileName;

        public CatalogSaveResultsDTO(Guid catalogId, int partitionIndex, string errorMessages, string stubFileName)
        {
            _catalogId = catalogId;
            _partitionIndex = partitionIndex;
            _errorMessages = errorMessages;
            _stubFileName = stubFileName;
        }

        public Guid CatalogID
        {
            get { return _catalogId; }
        }

        public int PartitionIndex
        {
            get { return _partitionIndex; }
        }

        public string StubFileName
        {
            get { return _stubFileName; }
        }

        public string ErrorMessage
        {
            get { return _errorMessages; }
        }

        /// <summary>
        /// Derived, not stored. A null or empty ErrorMessage means success, so passing "" reports
        /// success, while even a single space " " reports failure.
        /// </summary>
        public bool Success
        {
            get { return string.IsNullOrEmpty(ErrorMessage); }
        }

    }
}
