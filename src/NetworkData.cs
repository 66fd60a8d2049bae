// The namespace that InventoryModule's using line names; nothing of it is used yet.
namespace NetworkData
{
}
