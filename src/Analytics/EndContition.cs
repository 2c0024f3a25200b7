/*
 * Records how a game session ended for analytics: quit, lose or win.
 */
namespace Analytics
{
    public enum EndContition
    {
        END_QUIT,
        END_LOSE,
        END_WIN
    }
}
