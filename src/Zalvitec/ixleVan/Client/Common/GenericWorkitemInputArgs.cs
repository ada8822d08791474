/*
 * Input argument types handed to a presenter's Initialize. There is an empty base for plain views
 * and an abstract add/edit base that holds a fixed mode. Two generic subclasses carry either one
 * DTO or a list of DTOs.
 */
using System.Collections.Generic;
using Zalvitec.Common.DTO;

namespace Zalvitec.ixleVan.Client.Common
{
    public class GenericWorkitemInputArgs
    {
        #region Constructors (1)

        public GenericWorkitemInputArgs() { }

        #endregion Constructors

    }

    public abstract class GenericAddEditInputArgs : GenericWorkitemInputArgs
    {
        #region Fields (1)

        private readonly AddEditMode _mode;
        #endregion Fields

        #region Constructors (1)

        public GenericAddEditInputArgs(AddEditMode mode)
        {
            _mode = mode;

        }

        #endregion Constructors

        #region Properties (1)

        public AddEditMode Mode
        {
            get { return _mode; }
        }

        #endregion Properties

    }

    public class AddEditInputArgs<TDTO> : GenericAddEditInputArgs 
        where TDTO : DTOBase
    {
        #region Fields (1)

        private readonly TDTO _dto;
        #endregion Fields

        #region Constructors (1)

        public AddEditInputArgs(TDTO dto, AddEditMode mode)
            : base( mode )
        {
            // Neither argument is checked; a null DTO is stored as is and returned unchanged by
            // the DTO property.
            _dto = dto;
        }

        #endregion Constructors

        #region Properties (1)

        public TDTO DTO
        {
            get { return _dto; }
        }

        #endregion Properties
    }

    public class MultiEditInputArgs<TDTO> : GenericAddEditInputArgs
        where TDTO : DTOBase
    {
        #region Fields (1)

        private readonly List<TDTO> _dtoList;

        #endregion Fields

        #region Constructors (1)

        /// <summary>
        /// Multi-edit always uses Edit mode. The list reference is stored as passed, so later
        /// changes the caller makes to that list show through DTOs.
        /// </summary>
        public MultiEditInputArgs( List<TDTO> dtoList )
            : base( AddEditMode.Edit)
        {
            _dtoList = dtoList;
        }

        #endregion Constructors

        #region Properties (1)

        public List<TDTO> DTOs
        {
            get { return _dtoList; }
        }

        #endregion Properties
    }
}
