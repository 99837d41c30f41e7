/*
 * Callback type taking an encrypt flag and a buffer, returning bytes.
 */
namespace GooglePlayGames.BasicApi
{
    public delegate byte[] BufferEncrypter(bool encrypt, byte[] data);
}
