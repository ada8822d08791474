/*
 * Adds no members; all behaviour comes from VirtualApplianceConnectionSqlDAOBase.
 */
using System.Data.Common;
using Zalvitec.ixleVan.Database.DataFacade;
using Zalvitec.DataAccess;

namespace Zalvitec.ixleVan.Database.DataAccess
{
  public class VirtualApplianceConnectionSqlDAO : VirtualApplianceConnectionSqlDAOBase
  {
  }
}
