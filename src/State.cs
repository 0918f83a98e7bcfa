/*
 * Declares six named states as an enum.
 */
namespace Asylum
{
    /// <summary>
    /// Load, being zero, is the default value.
    /// </summary>
    enum state { Load, Title, Play, Help, Options, Splash };
}
