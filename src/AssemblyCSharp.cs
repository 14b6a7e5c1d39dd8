// The namespace that several scripts import; nothing in it is called.
namespace AssemblyCSharp
{
}
