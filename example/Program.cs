// The library's one short example: creates the databases of a folder of scripts, then prints the rows of one of them.
// dotnet run --project example -- example/dbs localhost VNExample
using System;
using System.Data;
using MqDBTools404;
using VNDBUtils;

namespace VNDBUtils.Example
{
    public class Program
    {
        public static void Main(String[] args)
        {
            String sFolder = args[0];
            String sServer = args[1];
            String sDBName = args[2];

            Console.WriteLine(new VNDBScripter().CreateDBsFromFolder(sFolder, sServer));

            VNDataStore oStore = new VNDataStore(new CMqDataStore("Server=" + sServer + ";Database=" + sDBName + ";User ID=sa", cenDataStoreType.cenRecords));
            Console.WriteLine(oStore.ExecuteScalar("SELECT COUNT(*) FROM " + oStore.MainDataTable));
            foreach (DataRow oRow in oStore.ExecuteQuery("SELECT * FROM " + oStore.MainDataTable).Tables[0].Rows)
            {
                Console.WriteLine(String.Join(", ", oRow.ItemArray));
            }
        }
    }
}
