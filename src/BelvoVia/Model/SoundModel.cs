/*
 * Pairs a sound's name with its sound file, held as two public fields rather than properties.
 */
namespace BelvoVia.Model
{
    public class SoundModel
    {
        public string Name;
        public string SoundFile;
    }
}
