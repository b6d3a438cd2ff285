/*
 * Stores a file name and display name as a data-contract XML record named ImportTransfer with an
 * empty namespace. SaveToFile writes it to the given path plus GetText0, and FileMode.Create
 * replaces any existing file.
 */
using System.Runtime.Serialization;
using System.IO;
using App.Text;

namespace App
{
    [DataContract(Name = "ImportTransfer", Namespace = "")]
    public class TransferRecord
    {
        [DataMember(Name = "Filename")]
        public string FileName = string.Empty;

        [DataMember(Name = "DisplayName")]
        public string DisplayName = string.Empty;

        public void SaveToFile(string path)
        {

            FileStream _FileStream = new FileStream((path + StringTable.GetText0()), FileMode.Create);
            var _Serializer = new DataContractSerializer(typeof(TransferRecord));
            _Serializer.WriteObject(_FileStream, this);

            _FileStream.Flush();
            _FileStream.Close();
            _FileStream.Dispose();
        }
    }
}
