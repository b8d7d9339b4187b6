/*
 * Persists the scraped dispensaries as DataContract XML in a file named "data", resolved against
 * the process's current directory. Save overwrites any earlier file, Load returns an empty list
 * when the file is missing or can't be deserialized, and ClearHistory deletes the file.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.IO;

namespace Dispensaries.Core
{
    static class DispensaryStorage
    {
        const string FILENAME = "data";

        public static void Save(List<Dispensary> dispensaries)
        {
            DataContractSerializer serializer = new DataContractSerializer(typeof(List<Dispensary>));

            using (FileStream stream = File.Create(FILENAME))
            {
                serializer.WriteObject(stream, dispensaries);
            }
        }

        public static List<Dispensary> Load()
        {
            if (File.Exists(FILENAME))
            {
                DataContractSerializer serializer = new DataContractSerializer(typeof(List<Dispensary>));

                using (FileStream stream = File.OpenRead(FILENAME))
                {
                    try
                    {
                        // Only SerializationException is caught; other read errors propagate to
                        // the caller.
                        return (List<Dispensary>)serializer.ReadObject(stream);
                    }
                    catch (SerializationException)
                    {
                        return new List<Dispensary>();
                    }
                }
            }

            return new List<Dispensary>();
        }

        public static void ClearHistory()
        {
            if (File.Exists(FILENAME))
            {
                File.Delete(FILENAME);
            }
        }
    }
}
