/*
 * Persists a named queue of items in a shared Queues table, each row keyed by queue name and a
 * Guid, with the item stored as BinaryFormatter bytes. GetEnumerator runs one query per call and
 * returns a snapshot of at most the 50 oldest rows by CreationTime, already deserialized. Adds or
 * removes made later don't change a snapshot already taken. AddItem and RemoveItem each build a
 * command and hand it to RunCommand, which opens a connection just for that command, so no
 * connection is held between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;

using Zalvitec.CatalogManager.CoreLibrary.Collections.Backing;
using Zalvitec.DataAccessExt;
// MariaDB stands in for SQL Server (MySqlConnector).
using SqlCommand = MySqlConnector.MySqlCommand;
using SqlConnection = MySqlConnector.MySqlConnection;
using SqlDataReader = MySqlConnector.MySqlDataReader;
using SqlParameter = MySqlConnector.MySqlParameter;

namespace Zalvitec.CatalogManager.DataAccess
{
    public class QueueBacking<ItemType> : IQueueBacking<Guid, ItemType>
    {
        /// <summary>
        /// These parameter names must match the placeholders in the three queries below.
        /// </summary>
        private const string parameterQueueName = "@Name";
        private const string parameterItemId = "@Id";
        private const string parameterItemContent = "@Content";
        /// <summary>
        /// Oldest first, in pages: a queue holding 120 rows yields only its first 50, and the rest
        /// appear in later enumerations once earlier items are removed.
        /// </summary>
        private const string selectQuery =
            "SELECT `Id`, `Content` FROM `Queues` WHERE `Name`=@Name ORDER BY `CreationTime` LIMIT 50";
        /// <summary>
        /// NOW(3) stamps server time to the millisecond; that stamp is the only thing the select
        /// orders by.
        /// </summary>
        private const string insertQuery =
            "INSERT INTO `Queues` (`Name`, `CreationTime`, `Id`, `Content`) VALUES (@Name, NOW(3), @Id, @Content)";
        /// <summary>
        /// Name and Id must both match, so a row with the same Guid under another queue name is
        /// left alone.
        /// </summary>
        private const string deleteQuery =
            "DELETE FROM `Queues` WHERE `Name`=@Name AND `Id`=@Id";
        
        public QueueBacking(ConnectionString connectionString, string queueName)
        {
            ConnectionString = connectionString;
            QueueName = queueName;
        }

        public ConnectionString ConnectionString
        {
            get;
            private set;
        }

        public string QueueName
        {
            get;
            private set;
        }

        public IEnumerator<ItemWithId<Guid, ItemType>> GetEnumerator()
        {
            var result = new List<ItemWithId<Guid, ItemType>>();

            // The whole page is read into the list and the connection closed before the enumerator
            // is returned, so a caller may call RemoveItem while iterating.
            using (SqlConnection cnn = new SqlConnection(ConnectionString.ToString()))
            {
                cnn.Open();

                SqlCommand cmd = new SqlCommand(selectQuery, cnn)
                {
                    Parameters =
                    {
                        new SqlParameter(parameterQueueName, QueueName)
                    }
                };

                SqlDataReader reader = cmd.ExecuteReader();

                while (reader.Read())
                {
                    Guid id = reader.GetGuid(0);
                    // Content is read as a byte array and cast back to ItemType; bytes that don't
                    // deserialize to ItemType throw and end the enumeration.
                    ItemType item = DeserializeObject((Byte[])reader.GetValue(1));

                    result.Add(new ItemWithId<Guid, ItemType>(id, item));
                }
            }

            return result.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public void AddItem(ItemWithId<Guid, ItemType> item)
        {
            // Built without a connection; RunCommand attaches one.
            SqlCommand cmd = new SqlCommand(insertQuery);

            cmd.Parameters.Add(new SqlParameter(parameterQueueName, QueueName));
            cmd.Parameters.Add(new SqlParameter(parameterItemId, item.Id));
            // Serialized with BinaryFormatter, so ItemType must be serializable by it or AddItem
            // throws.
            cmd.Parameters.Add(new SqlParameter(parameterItemContent, SerializeObject(item.Item)));

            RunCommand(cmd);
        }

        public void RemoveItem(Guid id)
        {
            SqlCommand cmd = new SqlCommand(deleteQuery);

            cmd.Parameters.Add(new SqlParameter(parameterQueueName, QueueName));
            cmd.Parameters.Add(new SqlParameter(parameterItemId, id));

            RunCommand(cmd);
        }

        /// <summary>
        /// Opens a fresh connection for each command and attaches it before executing; the using
        /// block disposes it even if ExecuteNonQuery throws.
        /// </summary>
        private void RunCommand(SqlCommand cmd)
        {
            using (var cnn = new SqlConnection(ConnectionString.ToString()))
            {
                cnn.Open();

                cmd.Connection = cnn;
                cmd.ExecuteNonQuery();

                cnn.Close();
            }
        }

        /// <summary>
        /// ToArray copies the written bytes out before the stream is disposed.
        /// </summary>
        private static Byte[] SerializeObject(ItemType item)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                BinaryFormatter formatter = new BinaryFormatter();
                formatter.Serialize(ms, item);
                return ms.ToArray();
            }
        }

        /// <summary>
        /// Reverses SerializeObject; the cast throws if the stored bytes hold a different type.
        /// </summary>
        private ItemType DeserializeObject(Byte[] bytes)
        {
            MemoryStream ms = new MemoryStream(bytes);

            BinaryFormatter formatter = new BinaryFormatter();
            ItemType item = (ItemType)formatter.Deserialize(ms);

            return item;
        }
    }
}
