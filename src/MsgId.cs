/// <summary>
/// Ids of the errors that a programmer link reports; Msg.GetStr gives their text.
/// </summary>
enum MsgId
{
    ERR_CMD_ENTERICP,
    ERR_ICP_ALIVE,
    ERR_CMD_SETADDR,
    ERR_CMD_SETBANK,
    ERR_CMD_READ,
    ERR_Block_READ,
    ERR_SET_ADDR,
    ERR_READ_BLOCK,
    ERR_MCU_ALIVETYPE,
    ERR_CMD_WRITE,
    ERR_Block_WRITE,
    ERR_WRITE_BLOCK,
    ERR_CMD_EXITICP
}
