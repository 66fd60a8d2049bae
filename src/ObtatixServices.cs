namespace ObtatixServices
{
}
