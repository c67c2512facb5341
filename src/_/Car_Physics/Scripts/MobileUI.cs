// The DRAVATRO mobile UI library's namespace: the car's scripts name it, nothing of it is used.
namespace DRAVATRO.MobileUI
{
}
