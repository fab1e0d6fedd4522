// Named by a using directive of Form1.5.cs; nothing of it is used.
namespace CS_Net_OLE
{
}
