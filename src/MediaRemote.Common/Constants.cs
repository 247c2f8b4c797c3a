/*
 * Holds shared constants: two strings and one separator character.
 */
namespace MediaRemote.Common
{
    public class Constants
    {
        public const string TEST_QUERY = "TestingConnection";
        public const string TEST_RESPONSE = "OK";
        public const char SPLIT_CHAR = '?';
    }
}
