// Stand-in for the Simias.Encryption Blowfish class that MH4GBinaryParser calls, which no package
// registry serves. It keeps only the members the parser uses and hands the cipher itself to
// BouncyCastle's BlowfishEngine (standard, big-endian Blowfish), one 8-byte block at a time.
using Org.BouncyCastle.Crypto.Engines;
using Org.BouncyCastle.Crypto.Parameters;

namespace Simias.Encryption
{
    public class Blowfish
    {
        private readonly BlowfishEngine _Encipher = new BlowfishEngine();
        private readonly BlowfishEngine _Decipher = new BlowfishEngine();

        public Blowfish(byte[] key)
        {
            _Encipher.Init(true, new KeyParameter(key));
            _Decipher.Init(false, new KeyParameter(key));
        }

        /// <summary>
        /// Enciphers the first length bytes of data in place, in whole 8-byte blocks.
        /// </summary>
        public void Encipher(byte[] data, int length)
        {
            Process(_Encipher, data, length);
        }

        /// <summary>
        /// Deciphers the first length bytes of data in place, in whole 8-byte blocks.
        /// </summary>
        public void Decipher(byte[] data, int length)
        {
            Process(_Decipher, data, length);
        }

        private static void Process(BlowfishEngine engine, byte[] data, int length)
        {
            for (int i = 0; i + 8 <= length; i += 8)
            {
                engine.ProcessBlock(data, i, data, i);
            }
        }
    }
}
