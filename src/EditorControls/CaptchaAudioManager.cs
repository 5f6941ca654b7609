using System.Collections.Generic;
using System.IO;
using System.Collections;
using System.Web.UI;

namespace Infragistics.Web.UI.EditorControls
{
    /// <summary>
    /// Joins 16-bit mono 8000 Hz WAV clips that each start with a 44-byte header into a single WAV
    /// with one new header.
    /// </summary>
    public class CaptchaAudioManager
    {

        #region Wav header infos
        private const short CHANNELS = 1;
        private const short BITS_PER_SAMPLE = 16;
        private const int RATE = 8000;

        
#endregion
        #region Constructors

        public CaptchaAudioManager()
        {

        }

        #endregion
        #region Public Methods

        /// <summary>
        /// Merges wav array into one. Neccessary because audios generated for each phrase are idependant of one another. This way we
        /// can provide one audio clip to speak.
        /// </summary>
        /// <param name="audioFiles">IList of byte array that contains seperate audio clips</param>
        /// <returns>Merged file as byte array</returns>
        public byte[] MergeFiles(IList<byte[]> audioFiles)
        {
            int totalAudioLength = 0;
            int totalDataLen = 0;

            foreach (byte[] wav in audioFiles)
            {
                int length = 0;
                int dataLen =0;

                ExtractDataLength(wav, out length, out dataLen);
                totalDataLen += dataLen;
            }

            // The output is one 44-byte header followed by the data of every clip. For example,
            // clips of 1044 and 2044 bytes give 44 + 1000 + 2000 = 3044 bytes. The RIFF length
            // field counts everything after its first 8 bytes.
            totalAudioLength = 44 + totalDataLen;
            byte[] finalWav = new byte[totalAudioLength];

            MemoryStream mem = new MemoryStream(finalWav);
            GenerateHeader(mem, totalAudioLength - 8, totalDataLen);

            foreach (byte[] wav in audioFiles)
            {
                MemoryStream wavStream = new MemoryStream(wav);
              
                // Skips the 44-byte header and copies only the sample data. A clip shorter than 44
                // bytes would give a negative size.
                byte[] data = new byte[wavStream.Length - 44];
                wavStream.Position = 44;
                wavStream.Read(data, 0, data.Length);
                wavStream.Close();


                mem.Write(data, 0, data.Length);
            }
                      
            mem.Close();


            return finalWav;

        }
        #endregion

        #region Private Helpers

        /// <summary>
        /// Extracts wav data length from wav byte data stream.
        /// </summary>
        /// <param name="wav">Wav data</param>
        /// <param name="length">Output wav length</param>
        /// <param name="dataLength">Output wav data</param>
        private void ExtractDataLength(byte[] wav, out int length, out int dataLength)
        {
            MemoryStream m = new MemoryStream(wav);
            BinaryReader r = new BinaryReader(m);

            // Assumes a fixed 44-byte header. The RIFF size field counts everything after its
            // first 8 bytes.
            dataLength = (int)m.Length - 44;
            length = (int)m.Length - 8;


            r.Close();
            m.Close();


        }

        /// <summary>
        /// Generate required wav information
        /// </summary>
        /// <param name="ms">Given file stream</param>
        /// <param name="length">Wav length</param>
        /// <param name="dataLength">Wav data length</param>
        private void GenerateHeader(MemoryStream ms, int length, int dataLength)
        {
            BinaryWriter writer = new BinaryWriter(ms);
      
            writer.Write(new char[] { 'R', 'I', 'F', 'F' });
            writer.Write(length);
            writer.Write(new char[] { 'W', 'A', 'V', 'E' });
            writer.Write(new char[] { 'f', 'm', 't', ' ' });
            // This is a PCM fmt chunk: 16 bytes long, format 1. The byte rate is 8000 × 1 × 16 / 8
            // = 16000 and the block align is 2.
            writer.Write(16);
            writer.Write((short)1);
            writer.Write(CHANNELS);
            writer.Write(RATE);
            writer.Write(RATE * CHANNELS * BITS_PER_SAMPLE / 8);
            writer.Write((short)(CHANNELS * BITS_PER_SAMPLE / 8));
            writer.Write(BITS_PER_SAMPLE);
            writer.Write(new char[] { 'd', 'a', 't', 'a' });
            writer.Write(dataLength);
        }
        #endregion
    }
}
