namespace SolmeriaOpLock
{
}
