/*
 * Runs named stored procedures in a catalog database through MySqlConnector and turns their
 * outcomes into result objects or plain collections. Each public method builds its own connection
 * from the stored connection string, adds parameters, executes once, reads the return value and
 * any output parameters, and lets the using block dispose the connection. Write and maintenance
 * methods report a return value, a row count and error text, and most of them turn any exception
 * into a result whose numbers are -1. Read methods return lists, a dictionary or a nullable Guid,
 * and give null when any exception occurs. The connection string is the only state the methods
 * share.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Zalvitec.CatalogManager.CoreLibrary;
using Zalvitec.CatalogManager.DataAccess.ConnectionStrings;
using System.Data;
using Zalvitec.CatalogManager.CoreLibrary.Results;
using Zalvitec.CatalogManager.CoreLibrary.WCF;
using System.Xml.Linq;
using Zalvitec.Logging;
// MariaDB stands in for SQL Server (MySqlConnector); its procedures have no return value, so @Retval stays unset (0).
using SqlCommand = MySqlConnector.MySqlCommand;
using SqlConnection = MySqlConnector.MySqlConnection;
using SqlDataReader = MySqlConnector.MySqlDataReader;
using SqlException = MySqlConnector.MySqlException;

namespace Zalvitec.CatalogManager.DataAccess
{
    /// <summary>
    /// Implements the upsert, read, delete and maintain catalog interfaces on top of a single
    /// connection string, with no other instance state.
    /// </summary>
    public class CatalogDataManager : IUpsertCatalogData, IReadCatalogData, IDeleteCatalogData, IMaintainCatalogData
    {
        #region | Constructors |

        /// <summary>
        /// Internal, so only code in the same assembly can create an instance; the connection
        /// string object is turned into text once here and reused by every call.
        /// </summary>
        internal CatalogDataManager(CatalogDatabaseConnectionString catalogConnectionString)
        {
            this.CatalogDatabaseConnectionString = catalogConnectionString.ToString();
            Logger.Get().WriteDebug("Catalog Data Manager instantiation Complete.");
        }

        #endregion

        #region | Properties |

        /// <summary>
        /// Each method opens a fresh connection from this string, so calls never share an open
        /// connection or transaction.
        /// </summary>
        protected string CatalogDatabaseConnectionString { get; private set; }

        #endregion

        #region | Interfaces Delete Implementations |

        /// <summary>
        /// Sends the catalog ID to vzCatDeleteCatalog and returns ActionResult(return value, rows
        /// affected, empty text); any exception instead gives ActionResult(-1, -1, exception text),
        /// the pattern most write methods below follow.
        /// </summary>
        public Zalvitec.CatalogManager.CoreLibrary.Results.ActionResult DeleteCatalog(int catalogID)
        {
            int retVal = 0;
            int rowsAffected = 0;

            try
            {
                using (SqlConnection conn = new SqlConnection(this.CatalogDatabaseConnectionString))
                {
                    SqlCommand comm = new SqlCommand("vzCatDeleteCatalog", conn) { CommandType = CommandType.StoredProcedure };
                    comm.Parameters.Add("@catalogID", SqlDbType.Int).Value = catalogID;
                    comm.Parameters.Add("@Retval", SqlDbType.Int).Direction = ParameterDirection.ReturnValue;

                    conn.Open();
                    // The count is whatever the provider reports for the whole procedure call, so
                    // 0 means no rows were changed rather than a failure.
                    rowsAffected = comm.ExecuteNonQuery();
                    conn.Close();

                    // Return and output parameter values are only filled in once the command has
                    // executed, so they are read after ExecuteNonQuery.
                    retVal = Convert.ToInt32(comm.Parameters["@Retval"].Value);
                }
            }
            catch (Exception ex)
            {
                // Convert.ToString on an exception gives its ToString output, with type, message
                // and stack trace, and the two -1 values set the failure apart from a successful
                // call that touched no rows.
                return new Zalvitec.CatalogManager.CoreLibrary.Results.ActionResult(-1, -1, Convert.ToString(ex));
            }

            return new ActionResult(retVal, rowsAffected, string.Empty);
        }

        /// <summary>
        /// Same flow as DeleteCatalog, against vzCatDeleteCatalogSearchData for one catalog ID.
        /// </summary>
        public Zalvitec.CatalogManager.CoreLibrary.Results.ActionResult DeleteCatalogSearchData(int catalogID)
        {
            int retVal = 0;
            int rowsAffected = 0;

            try
            {
                using (SqlConnection conn = new SqlConnection(this.CatalogDatabaseConnectionString))
                {
                    SqlCommand comm = new SqlCommand("vzCatDeleteCatalogSearchData", conn) { CommandType = CommandType.StoredProcedure };
                    comm.Parameters.Add("@catalogID", SqlDbType.Int).Value = catalogID;
                    comm.Parameters.Add("@Retval", SqlDbType.Int).Direction = ParameterDirection.ReturnValue;

                    conn.Open();
                    rowsAffected = comm.ExecuteNonQuery();
                    conn.Close();

                    retVal = Convert.ToInt32(comm.Parameters["@Retval"].Value);
                }
            }
            catch (Exception ex)
            {
                return new Zalvitec.CatalogManager.CoreLibrary.Results.ActionResult(-1, -1, Convert.ToString(ex));
            }

            return new ActionResult(retVal, rowsAffected, string.Empty);
        }

        /// <summary>
        /// Same flow as DeleteCatalog, against vzCatDeleteCatalogPathData for one catalog ID.
        /// </summary>
        public Zalvitec.CatalogManager.CoreLibrary.Results.ActionResult DeleteCatalogPathData(int catalogID)
        {
            int retVal = 0;
            int rowsAffected = 0;

            try
            {
                using (SqlConnection conn = new SqlConnection(this.CatalogDatabaseConnectionString))
                {
                    SqlCommand comm = new SqlCommand("vzCatDeleteCatalogPathData", conn) { CommandType = CommandType.StoredProcedure };
                    comm.Parameters.Add("@catalogID", SqlDbType.Int).Value = catalogID;
                    comm.Parameters.Add("@Retval", SqlDbType.Int).Direction = ParameterDirection.ReturnValue;

                    conn.Open();
                    rowsAffected = comm.ExecuteNonQuery();
                    conn.Close();

                    retVal = Convert.ToInt32(comm.Parameters["@Retval"].Value);
                }
            }
            catch (Exception ex)
            {
                return new Zalvitec.CatalogManager.CoreLibrary.Results.ActionResult(-1, -1, Convert.ToString(ex));
            }

            return new ActionResult(retVal, rowsAffected, string.Empty);
        }

        /// <summary>
        /// Deletes by parent FRN through vzStageDeleteByParentFRN, so the key here is a parent FRN
        /// number, not a catalog ID.
        /// </summary>
        public Zalvitec.CatalogManager.CoreLibrary.Results.ActionResult DeleteCatalogEntriesByParentFolder(int parentFRN)
        {
            int retVal = 0;
            int rowsAffected = 0;

            try
            {
                using (SqlConnection conn = new SqlConnection(this.CatalogDatabaseConnectionString))
                {
                    SqlCommand comm = new SqlCommand("vzStageDeleteByParentFRN", conn) { CommandType = CommandType.StoredProcedure };
                    comm.Parameters.Add("@parentFRN", SqlDbType.Int).Value = parentFRN;
                    comm.Parameters.Add("@Retval", SqlDbType.Int).Direction = ParameterDirection.ReturnValue;

                    conn.Open();
                    rowsAffected = comm.ExecuteNonQuery();
                    conn.Close();

                    retVal = Convert.ToInt32(comm.Parameters["@Retval"].Value);
                }
            }
            catch (Exception ex)
            {
                return new Zalvitec.CatalogManager.CoreLibrary.Results.ActionResult(-1, -1, Convert.ToString(ex));
            }

            return new ActionResult(retVal, rowsAffected, string.Empty);
        }

        /// <summary>
        /// Returns a DeleteTokenResult that carries the file token back in both the success and the
        /// failure result, next to the return value and row count.
        /// </summary>
        public Zalvitec.CatalogManager.CoreLibrary.Results.DeleteTokenResult DeleteCatalogEntriesByFile(string fileToken)
        {
            int retVal = 0;
            int rowsAffected = 0;

            try
            {
                using (SqlConnection conn = new SqlConnection(this.CatalogDatabaseConnectionString))
                {
                    SqlCommand comm = new SqlCommand("vzStageDeleteByFileToken", conn) { CommandType = CommandType.StoredProcedure };
                    // NVarChar here resolves to the nested SqlDbType class below, so the token is
                    // sent as a MySQL VarChar.
                    comm.Parameters.Add("@fileToken", SqlDbType.NVarChar).Value = fileToken;
                    comm.Parameters.Add("@Retval", SqlDbType.Int).Direction = ParameterDirection.ReturnValue;

                    conn.Open();
                    rowsAffected = comm.ExecuteNonQuery();
                    conn.Close();

                    retVal = Convert.ToInt32(comm.Parameters["@Retval"].Value);
                }
            }
            catch (Exception ex)
            {
                return new Zalvitec.CatalogManager.CoreLibrary.Results.DeleteTokenResult(fileToken, -1, -1, Convert.ToString(ex));
            }

            return new Zalvitec.CatalogManager.CoreLibrary.Results.DeleteTokenResult(fileToken, retVal, rowsAffected, string.Empty);
        }
        #endregion

        #region | Interfaces Maintain Implementations |

        /// <summary>
        /// Runs vzCatShrinkDatabase with a fixed 300-second timeout; a MySqlException goes to the
        /// caller, while any other exception becomes a -1 ActionResult.
        /// </summary>
        public Zalvitec.CatalogManager.CoreLibrary.Results.ActionResult ShrinkCatalogDatabase()
        {
            int retVal = 0;
            int rowsAffected = 0;

            try
            {
                using (SqlConnection conn = new SqlConnection(this.CatalogDatabaseConnectionString))
                {
                    SqlCommand comm = new SqlCommand("vzCatShrinkDatabase", conn) { CommandType = CommandType.StoredProcedure };
                    comm.Parameters.Add("@Retval", SqlDbType.Int).Direction = ParameterDirection.ReturnValue;
                    comm.CommandTimeout = 300;
                    conn.Open();
                    rowsAffected = comm.ExecuteNonQuery();

                    retVal = Convert.ToInt32(comm.Parameters["@Retval"].Value);
                }
            }
            catch (SqlException)
            {
                // A bare throw keeps the original stack trace, and this catch comes before the
                // general one, so database errors skip the -1 result.
                throw;
            }
            catch (Exception ex)
            {
                return new Zalvitec.CatalogManager.CoreLibrary.Results.ActionResult(-1, -1, Convert.ToString(ex));
            }

            return new ActionResult(retVal, rowsAffected, string.Empty);
        }

        /// <summary>
        /// The caller chooses the timeout in seconds; under ADO.NET rules a value of 0 means no
        /// time limit.
        /// </summary>
        public Zalvitec.CatalogManager.CoreLibrary.Results.ActionResult DefragCatalogSearchData(int commandTimeout)
        {
            int retVal = 0;
            int rowsAffected = 0;

            try
            {
                using (SqlConnection conn = new SqlConnection(this.CatalogDatabaseConnectionString))
                {
                    SqlCommand comm = new SqlCommand("vzCatDefragSearchData", conn) { CommandType = CommandType.StoredProcedure };
                    comm.Parameters.Add("@Retval", SqlDbType.Int).Direction = ParameterDirection.ReturnValue;
                    // Set before Open and Execute, so it covers the whole procedure run.
                    comm.CommandTimeout = commandTimeout;
                    conn.Open();
                    rowsAffected = comm.ExecuteNonQuery();

                    retVal = Convert.ToInt32(comm.Parameters["@Retval"].Value);
                }
            }
            catch (Exception ex)
            {
                return new Zalvitec.CatalogManager.CoreLibrary.Results.ActionResult(-1, -1, Convert.ToString(ex));
            }

            return new ActionResult(retVal, rowsAffected, string.Empty);
        }

        /// <summary>
        /// Same shape as DefragCatalogSearchData, against vzCatDefragPathData.
        /// </summary>
        public Zalvitec.CatalogManager.CoreLibrary.Results.ActionResult DefragCatalogPathData(int commandTimeout)
        {
            int retVal = 0;
            int rowsAffected = 0;

            try
            {
                using (SqlConnection conn = new SqlConnection(this.CatalogDatabaseConnectionString))
                {
                    SqlCommand comm = new SqlCommand("vzCatDefragPathData", conn) { CommandType = CommandType.StoredProcedure };
                    comm.Parameters.Add("@Retval", SqlDbType.Int).Direction = ParameterDirection.ReturnValue;
                    comm.CommandTimeout = commandTimeout;

                    conn.Open();
                    rowsAffected = comm.ExecuteNonQuery();

                    retVal = Convert.ToInt32(comm.Parameters["@Retval"].Value);
                }
            }
            catch (Exception ex)
            {
                return new Zalvitec.CatalogManager.CoreLibrary.Results.ActionResult(-1, -1, Convert.ToString(ex));
            }

            return new ActionResult(retVal, rowsAffected, string.Empty);
        }

        /// <summary>
        /// Takes no input; vzStageTruncateImportData runs with the provider's default command
        /// timeout because none is set.
        /// </summary>
        public Zalvitec.CatalogManager.CoreLibrary.Results.ActionResult TruncateStageDatabase()
        {
            int retVal = 0;
            int rowsAffected = 0;

            try
            {
                using (SqlConnection conn = new SqlConnection(this.CatalogDatabaseConnectionString))
                {
                    SqlCommand comm = new SqlCommand("vzStageTruncateImportData", conn) { CommandType = CommandType.StoredProcedure };
                    comm.Parameters.Add("@Retval", SqlDbType.Int).Direction = ParameterDirection.ReturnValue;

                    conn.Open();
                    rowsAffected = comm.ExecuteNonQuery();

                    retVal = Convert.ToInt32(comm.Parameters["@Retval"].Value);
                }
            }
            catch (Exception ex)
            {
                return new Zalvitec.CatalogManager.CoreLibrary.Results.ActionResult(-1, -1, Convert.ToString(ex));
            }

            return new ActionResult(retVal, rowsAffected, string.Empty);
        }

        /// <summary>
        /// Has no try/catch, so an exception from opening the connection or running
        /// vzStageShrinkDatabase reaches the caller instead of becoming a -1 ActionResult; the
        /// timeout is 300 seconds.
        /// </summary>
        public Zalvitec.CatalogManager.CoreLibrary.Results.ActionResult ShrinkStageDatabase()
        {
            int retVal = 0;
            int rowsAffected = 0;

            using (SqlConnection conn = new SqlConnection(this.CatalogDatabaseConnectionString))
            {
                SqlCommand comm = new SqlCommand("vzStageShrinkDatabase", conn) { CommandType = CommandType.StoredProcedure };
                comm.Parameters.Add("@Retval", SqlDbType.Int).Direction = ParameterDirection.ReturnValue;
                comm.CommandTimeout = 300;
                conn.Open();
                rowsAffected = comm.ExecuteNonQuery();

                retVal = Convert.ToInt32(comm.Parameters["@Retval"].Value);
            }

            return new ActionResult(retVal, rowsAffected, string.Empty);
        }

        #endregion

        #region | Helpers |

        /// <summary>The SQL Server parameter types the procedures take, as MariaDB's.</summary>
        private static class SqlDbType
        {
            /// <summary>
            /// Name lookup finds this nested class before System.Data.SqlDbType, so every
            /// Parameters.Add in this class gets these MySqlDbType values: NVarChar maps to
            /// VarChar, Bit to Bool and UniqueIdentifier to Guid.
            /// </summary>
            public const MySqlConnector.MySqlDbType Int = MySqlConnector.MySqlDbType.Int32;
            public const MySqlConnector.MySqlDbType NVarChar = MySqlConnector.MySqlDbType.VarChar;
            public const MySqlConnector.MySqlDbType Bit = MySqlConnector.MySqlDbType.Bool;
            public const MySqlConnector.MySqlDbType UniqueIdentifier = MySqlConnector.MySqlDbType.Guid;
        }

        /// <summary>
        /// Wraps the IDs in an XML string such as &lt;ROOT&gt;&lt;Cat ID="guid1" /&gt;&lt;Cat
        /// ID="guid2" /&gt;&lt;/ROOT&gt;; an empty list gives &lt;ROOT /&gt;, and
        /// XDocument.ToString adds no XML declaration.
        /// </summary>
        private string GetCatalogCabinetIdsXML(List<Guid> catalogCabinetIds)
        {
            XDocument doc = new XDocument();
            XElement ele = new XElement("ROOT");
            doc.Add(ele);

            XElement cabIDs;
            // A null list throws here, and Search, the caller, turns that into a null result.
            foreach (Guid guid in catalogCabinetIds)
            {
                cabIDs = new XElement("Cat", new XAttribute("ID", guid));
                ele.Add(cabIDs);
            }
            
            return doc.ToString();
        }

        #endregion

        #region | Interfaces Get Implementations |

        /// <summary>
        /// Sends the cabinet IDs as XML text plus the match text to vzCatGetMatches and maps each
        /// returned row to a SearchResult; an empty list means no matches or a nonzero return
        /// value, and null means an exception occurred.
        /// </summary>
        public List<SearchResult> Search(SearchCriteria criteria)
        {
            int retVal;
            SqlDataReader reader;
            List<SearchResult> results = new List<SearchResult>();

            try
            {
                using (SqlConnection conn = new SqlConnection(this.CatalogDatabaseConnectionString))
                {
                    SqlCommand comm = new SqlCommand("vzCatGetMatches", conn) { CommandType = CommandType.StoredProcedure };
                    // The procedure receives the whole set of cabinet IDs as one XML string built
                    // by GetCatalogCabinetIdsXML, not as a list parameter.
                    comm.Parameters.Add("@catalogCabinetId", SqlDbType.NVarChar).Value = GetCatalogCabinetIdsXML(criteria.CatalogCabinetIds);
                    comm.Parameters.Add("@matchText", SqlDbType.NVarChar).Value = criteria.SearchText;
                    comm.Parameters.Add("@Retval", SqlDbType.Int).Direction = ParameterDirection.ReturnValue;

                    conn.Open();

                    reader = comm.ExecuteReader();
                    retVal = Convert.ToInt32(comm.Parameters["@Retval"].Value);
                    
                    // Rows are only read when the return value is 0; any other value leaves the
                    // list empty.
                    if (retVal == 0 && reader != null)
                    {
                        SearchResult entry;
                        while (reader.Read())
                        {
                            // Columns are read by position 0 to 7, so the procedure's column order
                            // must match this mapping exactly; a NULL in any column makes its
                            // typed getter throw, and the catch then returns null for the whole
                            // search.
                            entry = new SearchResult()
                            {
                                CatalogID = reader.GetGuid(0),
                                IsDir = reader.GetBoolean(1),
                                FileFolderName = reader.GetString(2),
                                LastWriteTime = reader.GetDateTime(3),
                                DataSize = reader.GetInt64(4),
                                EntityCabinetName = reader.GetString(5),
                                EntityCabinetItemName = reader.GetString(6),
                                FileFolderPath = reader.GetString(7),
                            };

                            results.Add(entry);
                        }
                    }

                    conn.Close();
                }
            }
            catch (Exception)
            {
                return null;
            }

            return results;
        }

        /// <summary>
        /// Asks vzCatIsActive about each cabinet in turn and maps each ID to whether any of its
        /// rows reports active; null is returned if any call fails.
        /// </summary>
        public Dictionary<Guid, bool> GetCatalogStatus(List<Guid> cabinetIDs)
        {
            int retVal;
            SqlDataReader reader;
            Dictionary<Guid, bool> results = new Dictionary<Guid, bool>();

            try
            {
                using (SqlConnection conn = new SqlConnection(this.CatalogDatabaseConnectionString))
                {
                    // One connection object serves the whole loop; it is opened at the top of each
                    // pass and closed at the end, so each cabinet gets its own command.
                    foreach (Guid cabinetID in cabinetIDs)
                    {
                        SqlCommand comm = new SqlCommand("vzCatIsActive", conn) { CommandType = CommandType.StoredProcedure };
                        comm.Parameters.Add("@cabinetID", SqlDbType.UniqueIdentifier).Value = cabinetID;
                        comm.Parameters.Add("@Retval", SqlDbType.Int).Direction = ParameterDirection.ReturnValue;

                        conn.Open();

                        reader = comm.ExecuteReader();
                        retVal = Convert.ToInt32(comm.Parameters["@Retval"].Value);

                        if (retVal == 0 && reader != null)
                        {
                            bool active = false;
                            while (reader.Read())
                            {
                                // ORs every row's first column, so rows 0, 1, 0 give true, and no
                                // rows give false.
                                active = active || Convert.ToBoolean(reader[0]);
                            }

                            // On this path a repeated cabinet ID keeps the value from its first
                            // pass and is not added again.
                            if (!results.ContainsKey(cabinetID))
                            {
                                results.Add(cabinetID, active);
                            }
                        }
                        else
                        {
                            // This Add has no ContainsKey check, so a cabinet ID that reaches it a
                            // second time raises ArgumentException, and the catch then returns
                            // null for the whole call.
                            results.Add(cabinetID, false);
                        }

                        conn.Close();
                    }
                }
            }
            catch (Exception)
            {
                return null;
            }

            return results;
        }

        /// <summary>
        /// Lists the integer catalog IDs that vzCatGetCatalog returns for one cabinet; an empty
        /// list means no rows or a nonzero return value, and null means an exception.
        /// </summary>
        public List<int> GetCatalogForCabinet(Guid cabinetID)
        {
            int retVal;
            SqlDataReader reader;
            List<int> results = new List<int>();

            try
            {
                using (SqlConnection conn = new SqlConnection(this.CatalogDatabaseConnectionString))
                {
                    SqlCommand comm = new SqlCommand("vzCatGetCatalog", conn) { CommandType = CommandType.StoredProcedure };
                    comm.Parameters.Add("@cabinetID", SqlDbType.UniqueIdentifier).Value = cabinetID;
                    comm.Parameters.Add("@Retval", SqlDbType.Int).Direction = ParameterDirection.ReturnValue;

                    conn.Open();

                    reader = comm.ExecuteReader();
                    retVal = Convert.ToInt32(comm.Parameters["@Retval"].Value);

                    if (retVal == 0 && reader != null)
                    {
                        while (reader.Read())
                        {
                            // Convert.ToInt32 accepts any numeric column type, but a DBNull value
                            // throws, and the catch then returns null.
                            results.Add(Convert.ToInt32(reader[0]));
                        }
                    }

                    conn.Close();
                }
            }
            catch (Exception)
            {
                return null;
            }

            return results;
        }

        /// <summary>
        /// Looks up the cabinet Guid for one catalog ID; null stands both for no matching row and
        /// for any exception.
        /// </summary>
        public Guid? GetCabinetForCatalog(int catalogID)
        {
            int retVal;
            SqlDataReader reader;
            Guid? result = null;

            try
            {
                using (SqlConnection conn = new SqlConnection(this.CatalogDatabaseConnectionString))
                {
                    SqlCommand comm = new SqlCommand("vzCatGetCabinet", conn) { CommandType = CommandType.StoredProcedure };
                    // The catalog ID is bound to the procedure's @cabinetID parameter as an Int.
                    comm.Parameters.Add("@cabinetID", SqlDbType.Int).Value = catalogID;
                    comm.Parameters.Add("@Retval", SqlDbType.Int).Direction = ParameterDirection.ReturnValue;

                    conn.Open();

                    reader = comm.ExecuteReader();
                    retVal = Convert.ToInt32(comm.Parameters["@Retval"].Value);

                    if (retVal == 0 && reader != null)
                    {
                        // The result of Read is not checked: with no rows, reader[0] throws and
                        // the catch returns null.
                        reader.Read();
                        // An unboxing cast, so the column must come back as a Guid; any other
                        // runtime type throws and also yields null.
                        result = (Guid)reader[0];
                    }

                    conn.Close();
                }
            }
            catch (Exception)
            {
                return null;
            }

            return result;
        }

        /// <summary>
        /// Gathers the parent FRNs from vzStageSelectDistinctParentFRN into a ParentFrnResults;
        /// failure gives a null list, -1 and the exception text.
        /// </summary>
        public Zalvitec.CatalogManager.CoreLibrary.Results.ParentFrnResults GetDistinctParentFRNs()
        {
            int retVal;
            SqlCommand comm;
            SqlDataReader reader;
            List<int> parentFRNs = new List<int>();

            try
            {
                using (SqlConnection conn = new SqlConnection(this.CatalogDatabaseConnectionString))
                {
                    comm = new SqlCommand("vzStageSelectDistinctParentFRN", conn) { CommandType = CommandType.StoredProcedure };
                    comm.Parameters.Add("@Retval", SqlDbType.Int).Direction = ParameterDirection.ReturnValue;

                    conn.Open();

                    reader = comm.ExecuteReader();
                    retVal = Convert.ToInt32(comm.Parameters["@Retval"].Value);

                    if (retVal == 0 && reader != null)
                    {
                        while (reader.Read())
                        {
                            parentFRNs.Add(Convert.ToInt32(reader[0]));
                        }
                    }

                    conn.Close();
                }
            }
            catch (Exception ex)
            {
                return new Zalvitec.CatalogManager.CoreLibrary.Results.ParentFrnResults(null, -1, Convert.ToString(ex));
            }

            // The return value goes into the result as well, so callers can tell a nonzero code,
            // which leaves the list empty, apart from an empty stage table.
            return new ParentFrnResults(parentFRNs, retVal, string.Empty);
        }
        #endregion

        #region | Interfaces Upsert Implmentations |

        /// <summary>
        /// Creates a catalog row for a cabinet through vzCatCreateCatalog and returns the new ID,
        /// return value and row count; failure sets all three to -1.
        /// </summary>
        public Zalvitec.CatalogManager.CoreLibrary.Results.CreateCatalogResult CreateCatalog(Guid catalogCabinetID)
        {
            int retVal;
            int catalogID;
            int rowsAffected;

            try
            {
                using (SqlConnection conn = new SqlConnection(this.CatalogDatabaseConnectionString))
                {
                    SqlCommand comm = new SqlCommand("vzCatCreateCatalog", conn) { CommandType = CommandType.StoredProcedure };
                    comm.Parameters.Add("@catalogCabinetID", SqlDbType.UniqueIdentifier).Value = catalogCabinetID;
                    // Entity name and entity item name are always sent as empty strings; only the
                    // cabinet ID comes from the caller.
                    comm.Parameters.Add("@entityName", SqlDbType.NVarChar).Value = string.Empty;
                    comm.Parameters.Add("@entityItemName", SqlDbType.NVarChar).Value = string.Empty;
                    // The procedure writes the new catalog ID into this output parameter, which is
                    // read back after execution.
                    comm.Parameters.Add("@catalogID", SqlDbType.Int).Direction = ParameterDirection.Output;
                    comm.Parameters.Add("@Retval", SqlDbType.Int).Direction = ParameterDirection.ReturnValue;

                    conn.Open();
                    rowsAffected = comm.ExecuteNonQuery();
                    conn.Close();

                    retVal = Convert.ToInt32(comm.Parameters["@Retval"].Value);
                    catalogID = Convert.ToInt32(comm.Parameters["@catalogID"].Value);
                }
            }
            catch (Exception ex)
            {
                return new Zalvitec.CatalogManager.CoreLibrary.Results.CreateCatalogResult(-1, -1, -1, Convert.ToString(ex));
            }

            return new Zalvitec.CatalogManager.CoreLibrary.Results.CreateCatalogResult(catalogID, retVal, rowsAffected, string.Empty);
        }

        /// <summary>
        /// Runs vzCatUploadSearchData with a timeout the caller sets in seconds, with no other
        /// input.
        /// </summary>
        public Zalvitec.CatalogManager.CoreLibrary.Results.ActionResult UploadStageSearchData(int commandTimeout)
        {
            int retVal = 0;
            int rowsAffected = 0;

            try
            {
                using (SqlConnection conn = new SqlConnection(this.CatalogDatabaseConnectionString))
                {
                    SqlCommand comm = new SqlCommand("vzCatUploadSearchData", conn) { CommandType = CommandType.StoredProcedure };
                    comm.Parameters.Add("@Retval", SqlDbType.Int).Direction = ParameterDirection.ReturnValue;
                    comm.CommandTimeout = commandTimeout;
                    conn.Open();
                    rowsAffected = comm.ExecuteNonQuery();
                    conn.Close();

                    retVal = Convert.ToInt32(comm.Parameters["@Retval"].Value);
                }
            }
            catch (Exception ex)
            {
                return new Zalvitec.CatalogManager.CoreLibrary.Results.ActionResult(-1, -1, Convert.ToString(ex));
            }

            return new ActionResult(retVal, rowsAffected, string.Empty);
        }

        /// <summary>
        /// Same as UploadStageSearchData, against vzCatUploadPathData.
        /// </summary>
        public Zalvitec.CatalogManager.CoreLibrary.Results.ActionResult UploadStagePathData(int commandTimeout)
        {
            int retVal = 0;
            int rowsAffected = 0;

            try
            {
                using (SqlConnection conn = new SqlConnection(this.CatalogDatabaseConnectionString))
                {
                    SqlCommand comm = new SqlCommand("vzCatUploadPathData", conn) { CommandType = CommandType.StoredProcedure };
                    comm.Parameters.Add("@Retval", SqlDbType.Int).Direction = ParameterDirection.ReturnValue;
                    comm.CommandTimeout = commandTimeout;

                    conn.Open();
                    rowsAffected = comm.ExecuteNonQuery();
                    conn.Close();

                    retVal = Convert.ToInt32(comm.Parameters["@Retval"].Value);
                }
            }
            catch (Exception ex)
            {
                return new Zalvitec.CatalogManager.CoreLibrary.Results.ActionResult(-1, -1, Convert.ToString(ex));
            }

            return new ActionResult(retVal, rowsAffected, string.Empty);
        }

        public Zalvitec.CatalogManager.CoreLibrary.Results.ActionResult SetCatalogActive(int cabinetID, bool isActive)
        {
            int retVal = 0;
            int rowsAffected = 0;

            try
            {
                using (SqlConnection conn = new SqlConnection(this.CatalogDatabaseConnectionString))
                {
                    SqlCommand comm = new SqlCommand("vzCatSetActive", conn) { CommandType = CommandType.StoredProcedure };
                    comm.Parameters.Add("@catalogID", SqlDbType.Int).Value = cabinetID;
                    comm.Parameters.Add("@active", SqlDbType.Bit).Value = isActive;
                    comm.Parameters.Add("@Retval", SqlDbType.Int).Direction = ParameterDirection.ReturnValue;

                    conn.Open();
                    rowsAffected = comm.ExecuteNonQuery();
                    conn.Close();

                    retVal = Convert.ToInt32(comm.Parameters["@Retval"].Value);
                }
            }
            catch (Exception ex)
            {
                return new Zalvitec.CatalogManager.CoreLibrary.Results.ActionResult(-1, -1, Convert.ToString(ex));
            }

            return new ActionResult(retVal, rowsAffected, string.Empty);
        }

        /// <summary>
        /// Passes both file paths to vzStageImportCatalog as plain strings; this method does not
        /// open or check the files itself.
        /// </summary>
        public Zalvitec.CatalogManager.CoreLibrary.Results.ActionResult ImportCatalogFromFile(string catalogFilePath, string formatFilePath, int commandTimeout)
        {
            int retVal = 0;
            int rowsAffected = 0;

            try
            {
                using (SqlConnection conn = new SqlConnection(this.CatalogDatabaseConnectionString))
                {
                    SqlCommand comm = new SqlCommand("vzStageImportCatalog", conn) { CommandType = CommandType.StoredProcedure };
                    comm.Parameters.Add("@catalogFilePath", SqlDbType.NVarChar).Value = catalogFilePath;
                    comm.Parameters.Add("@formatFilePath", SqlDbType.NVarChar).Value = formatFilePath;
                    comm.Parameters.Add("@Retval", SqlDbType.Int).Direction = ParameterDirection.ReturnValue;
                    comm.CommandTimeout = commandTimeout;

                    conn.Open();
                    rowsAffected = comm.ExecuteNonQuery();
                    conn.Close();

                    retVal = Convert.ToInt32(comm.Parameters["@Retval"].Value);

                }
            }
            catch (Exception ex)
            {
                return new Zalvitec.CatalogManager.CoreLibrary.Results.ActionResult(-1, -1, Convert.ToString(ex));
            }

            return new ActionResult(retVal, rowsAffected, string.Empty);
        }

        /// <summary>
        /// Passes one catalog ID to vzStageSetCatalogID and reports its return value and row count.
        /// </summary>
        public Zalvitec.CatalogManager.CoreLibrary.Results.ActionResult SetCatalogID(int catalogID)
        {
            int retVal = 0;
            int rowsAffected = 0;

            try
            {
                using (SqlConnection conn = new SqlConnection(this.CatalogDatabaseConnectionString))
                {
                    SqlCommand comm = new SqlCommand("vzStageSetCatalogID", conn) { CommandType = CommandType.StoredProcedure };
                    comm.Parameters.Add("@catalogID", SqlDbType.Int).Value = catalogID;
                    comm.Parameters.Add("@Retval", SqlDbType.Int).Direction = ParameterDirection.ReturnValue;

                    conn.Open();
                    rowsAffected = comm.ExecuteNonQuery();
                    conn.Close();

                    retVal = Convert.ToInt32(comm.Parameters["@Retval"].Value);
                }
            }
            catch (Exception ex)
            {
                return new Zalvitec.CatalogManager.CoreLibrary.Results.ActionResult(-1, -1, Convert.ToString(ex));
            }

            return new ActionResult(retVal, rowsAffected, string.Empty);
        }

        /// <summary>
        /// Asks vzStageCreatePath to build the path for a parent FRN, capped by loopLimit, and
        /// returns it in a PathResult with the same FRN; failure gives an empty path and -1.
        /// </summary>
        public Zalvitec.CatalogManager.CoreLibrary.Results.PathResult CreatePath(int parentFRN, int loopLimit)
        {
            int retVal;
            string path;

            try
            {
                using (SqlConnection conn = new SqlConnection(this.CatalogDatabaseConnectionString))
                {
                    SqlCommand comm = new SqlCommand("vzStageCreatePath", conn) { CommandType = CommandType.StoredProcedure };
                    comm.Parameters.Add("@parentFRN", SqlDbType.Int).Value = parentFRN;
                    comm.Parameters.Add("@loopLimit", SqlDbType.Int).Value = loopLimit;
                    // Output parameter sized to 1000 characters to receive the built path.
                    comm.Parameters.Add("@path", SqlDbType.NVarChar, 1000).Direction = ParameterDirection.Output;
                    // Added and read back under the spelling @retVal, so the two names must stay
                    // identical.
                    comm.Parameters.Add("@retVal", SqlDbType.Int).Direction = ParameterDirection.ReturnValue;

                    conn.Open();
                    // The row count is not kept; the path and return value are the results here.
                    comm.ExecuteNonQuery();
                    conn.Close();

                    retVal = Convert.ToInt32(comm.Parameters["@retVal"].Value);
                    // Convert.ToString turns a DBNull output into an empty string rather than
                    // null.
                    path = Convert.ToString(comm.Parameters["@path"].Value);
                }
            }
            catch (Exception ex)
            {
                return new Zalvitec.CatalogManager.CoreLibrary.Results.PathResult(parentFRN, string.Empty, -1, Convert.ToString(ex));
            }

            return new PathResult(parentFRN, path, retVal, string.Empty);
        }

        /// <summary>
        /// Stores a path for a catalog ID and parent FRN through vzStageSetPath; the SavePathResult
        /// carries the parent FRN, return value and row count, or -1 twice on failure.
        /// </summary>
        public Zalvitec.CatalogManager.CoreLibrary.Results.SavePathResult SavePath(int catalogID, int parentFRN, string path)
        {
            int retVal;
            int rowsAffected;

            try
            {
                using (SqlConnection conn = new SqlConnection(this.CatalogDatabaseConnectionString))
                {
                    SqlCommand comm = new SqlCommand("vzStageSetPath", conn) { CommandType = CommandType.StoredProcedure };
                    comm.Parameters.Add("@catalogID", SqlDbType.Int).Value = catalogID;
                    comm.Parameters.Add("@parentFRN", SqlDbType.Int).Value = parentFRN;
                    // The path is sent as input here with a declared size of 1000.
                    comm.Parameters.Add("@path", SqlDbType.NVarChar, 1000).Value = path;
                    comm.Parameters.Add("@retVal", SqlDbType.Int).Direction = ParameterDirection.ReturnValue;

                    conn.Open();
                    rowsAffected = comm.ExecuteNonQuery();
                    conn.Close();

                    retVal = Convert.ToInt32(comm.Parameters["@retVal"].Value);
                    path = Convert.ToString(comm.Parameters["@path"].Value);
                }
            }
            catch (Exception ex)
            {
                return new Zalvitec.CatalogManager.CoreLibrary.Results.SavePathResult(parentFRN, -1, -1, Convert.ToString(ex));
            }

            return new SavePathResult(parentFRN, retVal, rowsAffected, string.Empty);
        }

        /// <summary>
        /// Sends the cabinet IDs as one comma-separated string to
        /// vzFilterStageDataForIncrementalnDifferential and reports the usual ActionResult.
        /// </summary>
        public Zalvitec.CatalogManager.CoreLibrary.Results.ActionResult FilterStageDataForIncrementalnDifferential(List<Guid> CatalogCabinetIDs)
        {
            int retVal = 0;
            int rowsAffected = 0;

            try
            {
                using (SqlConnection conn = new SqlConnection(this.CatalogDatabaseConnectionString))
                {
                    SqlCommand comm = new SqlCommand("vzFilterStageDataForIncrementalnDifferential", conn) { CommandType = CommandType.StoredProcedure };
                    // Two IDs become "guid1,guid2" in Guid's default hyphenated format; an empty
                    // list sends an empty string, and a null list throws and yields the -1 result.
                    comm.Parameters.Add("@catalogCabinetIDs", SqlDbType.NVarChar).Value = string.Join(",", CatalogCabinetIDs.ConvertAll(x => x.ToString()).ToArray());
                    comm.Parameters.Add("@Retval", SqlDbType.Int).Direction = ParameterDirection.ReturnValue;

                    conn.Open();
                    rowsAffected = comm.ExecuteNonQuery();
                    conn.Close();

                    retVal = Convert.ToInt32(comm.Parameters["@Retval"].Value);
                }
            }
            catch (Exception ex)
            {
                return new Zalvitec.CatalogManager.CoreLibrary.Results.ActionResult(-1, -1, Convert.ToString(ex));
            }

            return new ActionResult(retVal, rowsAffected, string.Empty);
        }

        /// <summary>
        /// Runs vzRemoveStageDataDuplicates and takes its row count from an output parameter rather
        /// than from ExecuteNonQuery.
        /// </summary>
        public Zalvitec.CatalogManager.CoreLibrary.Results.ActionResult RemoveStageDuplicates()
        {
            int retVal = 0;
            int rowsAffected = 0;

            try
            {
                using (SqlConnection conn = new SqlConnection(this.CatalogDatabaseConnectionString))
                {
                    SqlCommand comm = new SqlCommand("vzRemoveStageDataDuplicates", conn) { CommandType = CommandType.StoredProcedure };
                    comm.Parameters.Add("@RowsAffected", SqlDbType.Int).Direction = ParameterDirection.Output;
                    comm.Parameters.Add("@Retval", SqlDbType.Int).Direction = ParameterDirection.ReturnValue;

                    conn.Open();
                    comm.ExecuteNonQuery();
                    conn.Close();

                    // The ExecuteNonQuery count is discarded above; this output value is what the
                    // ActionResult reports as rows affected.
                    rowsAffected = Convert.ToInt32(comm.Parameters["@RowsAffected"].Value);
                    retVal = Convert.ToInt32(comm.Parameters["@Retval"].Value);
                }
            }
            catch (Exception ex)
            {
                return new Zalvitec.CatalogManager.CoreLibrary.Results.ActionResult(-1, -1, Convert.ToString(ex));
            }

            return new ActionResult(retVal, rowsAffected, string.Empty);
        }
        #endregion
    }
}
