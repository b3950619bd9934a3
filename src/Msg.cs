/// <summary>
/// Message texts of the MsgId errors.
/// </summary>
class Msg
{
    public static string GetStr(MsgId id)
    {
        switch (id)
        {
            case MsgId.ERR_CMD_ENTERICP:
                return "Can not enter ICP mode";
            case MsgId.ERR_ICP_ALIVE:
                return "The target answered with an unknown command set";
            case MsgId.ERR_CMD_SETADDR:
                return "Set address command failed";
            case MsgId.ERR_CMD_SETBANK:
                return "Set bank command failed";
            case MsgId.ERR_CMD_READ:
                return "Read command failed";
            case MsgId.ERR_Block_READ:
                return "Read block failed";
            case MsgId.ERR_SET_ADDR:
                return "Set page address failed";
            case MsgId.ERR_READ_BLOCK:
                return "Read block data failed";
            case MsgId.ERR_MCU_ALIVETYPE:
                return "Unknown command set of the target";
            case MsgId.ERR_CMD_WRITE:
                return "Write command failed";
            case MsgId.ERR_Block_WRITE:
                return "Write block failed";
            case MsgId.ERR_WRITE_BLOCK:
                return "Write block data failed";
            case MsgId.ERR_CMD_EXITICP:
                return "Can not exit ICP mode";
        }
        return id.ToString();
    }
}
