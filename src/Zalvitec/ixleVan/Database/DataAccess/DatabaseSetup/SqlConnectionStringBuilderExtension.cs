/*
 * Adds checks and a conversion to SqlConnectionStringBuilder. VerifyConnectionString gathers every
 * missing detail into one InformationIncompleteException and throws it only if some flag is set.
 * ToConnectionString copies the builder's values into the application's ConnectionString type.
 */
using System;
using System.Data.SqlClient;
using Zalvitec.DataAccess;

namespace Zalvitec.ixleVan.Database.DataAccess.DatabaseSetup
{
    public static class SqlConnectionStringBuilderExtension
    {
        public static void VerifyConnectionString(this SqlConnectionStringBuilder builder)
        {
            var errorInVerification = new InformationIncompleteException();

            if(String.IsNullOrEmpty(builder.DataSource))
            {
                errorInVerification.ServerMissing = true;
            }

            if(String.IsNullOrEmpty(builder.InitialCatalog))
            {
                errorInVerification.DatabaseMissing = true;
            }

            // User and password are required only without integrated security. For example,
            // "Server=db;Integrated Security=true" lacks only the database, so only
            // DatabaseMissing is set and the exception is thrown.
            if(builder.IntegratedSecurity == false)
            {
                if (String.IsNullOrEmpty(builder.UserID))
                {
                    errorInVerification.UsernameMissing = true;
                }

                if (String.IsNullOrEmpty(builder.Password))
                {
                    errorInVerification.PasswordMissing = true;
                }
            }

            if(HasInformation(errorInVerification))
            {
                throw errorInVerification;
            }
        }
        
        public static bool HasInformation(this InformationIncompleteException error)
        {
            return error.ServerMissing || error.DatabaseMissing || error.UsernameMissing || error.PasswordMissing;
        }

        public static ConnectionString ToConnectionString(this SqlConnectionStringBuilder builder)
        {
            var connectionString = new ConnectionString
            {
                Server = builder.DataSource,
                Database = builder.InitialCatalog,
                CommandTimeout = builder.ConnectTimeout,
                Timeout = builder.ConnectTimeout
            };

            // Credentials are copied only for SQL authentication. With integrated security, UserID
            // and Password are left unset.
            if (builder.IntegratedSecurity)
            {
                connectionString.Mode = authentication.StandardWindows;
            }
            else
            {
                connectionString.Mode = authentication.StandardSql;
                connectionString.UserID = builder.UserID;
                connectionString.Password = builder.Password;
            }

            return connectionString;
        }
    }
}
