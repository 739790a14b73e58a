using System.Text;
using UtfUnknown;

namespace SyncFTP
{
    /// <summary>
    /// テキストの文字コード判定クラス
    /// </summary>
    class TxtEnc
    {
        /// <summary>
        /// バイト配列から文字コードを判定
        /// (Shift_JIS, EUC-JP, ISO-2022-JP, UTF-8, ASCII)
        /// </summary>
        /// <param name="byts"></param>
        /// <returns>判定できない場合はEncoding.Default</returns>
        public Encoding SetFromByteArray(byte[] byts)
        {
            DetectionDetail detected = CharsetDetector.DetectFromBytes(byts).Detected;
            if (detected == null || detected.Encoding == null)
            {
                return Encoding.Default;
            }
            return detected.Encoding;
        }
    }
}
