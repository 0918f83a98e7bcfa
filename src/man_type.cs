/*
 * Declares six named kinds as an enum.
 */
namespace Asylum
{
    /// <summary>
    /// Standard, being zero, is the default value.
    /// </summary>
    enum man_type { Standard, Slow, Fast, Resist_Blue, Resist_Red, Defender }
}
