// Named by a using directive of Form1.Types.cs; nothing of it is used.
namespace CS_Net_OLE
{
}
