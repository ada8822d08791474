/*
 * Enumerates eight phase values, zero through seven; the mixed-case names are aliases that share
 * the upper-case members' values.
 */
namespace Zalvitec.BET.Arguments
{
    public enum Phases
    {
        DONE = 0,
        WRITING = 1,
        PREPARE = 2,
        COMMIT = 3,
        LOOKUP = 4,
        NEW = 5,
        RETAIN = 6,
        STATUS = 7,
        Done = DONE,
        Write = WRITING,
        Prepare = PREPARE,
        Commit = COMMIT,
        Status = STATUS
    }
}
