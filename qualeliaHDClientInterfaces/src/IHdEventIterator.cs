/*
 * Iterator over events that also reads their fields: all numeric fields, all text fields, or one
 * field by name.
 */
using System.Collections.Generic;

namespace qualelia.HD.Client.Interfaces
{
    public interface IHdEventIterator : IHdIterator
    {
        List<KeyValuePair<string, float>> GetFloatFields();
        List<KeyValuePair<string, string>> GetTextFields();
        void GetFieldValue(string fieldName, out string textValue, out float floatValue, out byte[] blobValue);
    }
}
