using System.IO;
using System.Xml.Serialization;

namespace BRARENEX.Virtualization.Dtos
{
    public static class XmlCriteria
    {
        /// <summary>The object as XML (its public members as elements): the search criteria the stored procedures take.</summary>
        public static string GetStringXML(this object criteria)
        {
            using (var writer = new StringWriter())
            {
                new XmlSerializer(criteria.GetType()).Serialize(writer, criteria);
                return writer.ToString();
            }
        }
    }
}
