/*
 * Routes repository DTOs to the matching type-specific translator in both directions. A static
 * list, filled once by the static constructor, holds one instance per registered repository kind.
 * Each public method scans that list, takes the first translator that accepts the given object,
 * and delegates to TranslatorBase's shared conversion, throwing InvalidOperationException when
 * none matches. Writing returns the common and type-specific database records together as a
 * DbDTOPair.
 */
using System;
using System.Collections.Generic;
using Zalvitec.ixleVan.Database.DataFacade;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.DataAccess;
using RepositoryDTO = Zalvitec.ixleVan.Facade.DTO.RepositoryDTO;

namespace Zalvitec.ixleVan.Database.DataManager.Helpers.RepositoryTranslators
{
    class Translator
    {
        /// <summary>
        /// This list is shared by all calls and is only read after the static constructor runs. The
        /// order of the Add calls is therefore the order in which GetTranslator tests the types.
        /// </summary>
        static readonly List<TranslatorBase> Translators = new List<TranslatorBase>();

        static Translator()
        {
            Translators.Add(new CifsTranslator());
            Translators.Add(new SftpTranslator());
            Translators.Add(new FtpTranslator());
            Translators.Add(new NfsTranslator());
            Translators.Add(new NvsdTranslator());
            Translators.Add(new DDBoostTranslator());
        }

        /// <summary>
        /// Builds a new business DTO from a database pair. The translator is chosen by looking at
        /// the specialized record.
        /// </summary>
        public static RepositoryDTO CreateFromDbToBusiness(Zalvitec.DataAccess.DTOBase dbSpecializedRepositoryDTO, Zalvitec.ixleVan.Database.DataFacade.RepositoryDTO dbRepositoryDTO)
        {
            var translator = GetTranslator(dbSpecializedRepositoryDTO, dbRepositoryDTO);

            if (translator == null)
            {
                throw new InvalidOperationException("No translator for DB repository dto is available");
            }

            return translator.CreateBusinessDtoFromDb(dbRepositoryDTO, dbSpecializedRepositoryDTO);
        }

        /// <summary>
        /// Fills an existing business DTO in place instead of creating one, so its ID is kept as it
        /// was.
        /// </summary>
        public static void TranslateFromDbToBusiness(Zalvitec.DataAccess.DTOBase dbSpecializedRepositoryDTO, Zalvitec.ixleVan.Database.DataFacade.RepositoryDTO dbRepositoryDTO, RepositoryDTO bizDto)
        {
            var translator = GetTranslator(dbSpecializedRepositoryDTO, dbRepositoryDTO);

            if (translator == null)
            {
                throw new InvalidOperationException("No translator for DB repository dto is available");
            }

            translator.TranslateFromDbToBusiness(dbRepositoryDTO, dbSpecializedRepositoryDTO, bizDto);
        }

        /// <summary>
        /// Produces both database records for one business DTO. The common record is always newly
        /// created, and the specialized one comes from the matching subclass.
        /// </summary>
        public static DbDTOPair TranslateFromBusinessToDb(RepositoryDTO businessDTO)
        {
            var translator = GetTranslator(businessDTO);

            if (translator == null)
            {
                throw new InvalidOperationException("No translator is available to translate: " + businessDTO.Type);
            }

            Zalvitec.ixleVan.Database.DataFacade.RepositoryDTO dbDto;
            Zalvitec.DataAccess.DTOBase spec;
            translator.TranslateFromBusinessToDb(businessDTO, out dbDto, out spec);

            return new DbDTOPair
            {
                DbRepositoryDTO = dbDto,
                DbSpecializedRepositoryDTO = spec
            };
        }
        
        /// <summary>
        /// Returns the first registered translator whose CanTranslateFromDbToBusiness accepts the
        /// specialized record. It returns null if none does, and also when that record is null,
        /// since a type test on null is false.
        /// </summary>
        static TranslatorBase GetTranslator(Zalvitec.DataAccess.DTOBase dbSpecializedRepositoryDTO, Zalvitec.ixleVan.Database.DataFacade.RepositoryDTO dbRepositoryDTO)
        {
            foreach (var translator in Translators)
            {
                if (translator.CanTranslateFromDbToBusiness(dbSpecializedRepositoryDTO))
                {
                    return translator;
                }
            }

            return null;
        }

        static TranslatorBase GetTranslator(RepositoryDTO businessDTO)
        {
            foreach (var translator in Translators)
            {
                if (translator.CanTranslateFromBusinessToDb(businessDTO))
                {
                    return translator;
                }
            }

            return null;
        }

        /// <summary>
        /// Lets a caller receive the common record and the specialized record from a single
        /// TranslateFromBusinessToDb call.
        /// </summary>
        public struct DbDTOPair
        {
            public Zalvitec.DataAccess.DTOBase DbSpecializedRepositoryDTO { get; set; }
            public Zalvitec.ixleVan.Database.DataFacade.RepositoryDTO DbRepositoryDTO { get; set; }
        }
    }
}
