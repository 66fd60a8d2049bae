/*
 * Converts a PlayerData into the PlayerDto sent to the backend, copying the scalar fields and
 * reducing cases and inventories to references. Cases become just their ids, and inventories
 * become an id plus the selected flag, in list order.
 */
using Obtatix;
using System;

public class DataToDtoMapper
{
    public static PlayerDto Map(PlayerData playerData)
    {
        PlayerDto dto = new PlayerDto();
        dto.name = playerData.Name;
        dto.coins = playerData.Coins;
        dto.points = playerData.Points;
        dto.rank = playerData.Rank;
        dto.shootingRangeBullets = playerData.ShootingRangeBullets;
        dto.gameServicesConnected = playerData.GameServicesConnected;

        MapCases(dto, playerData);
        MapInventories(dto, playerData);

        return dto;
    }

    private static void MapCases(PlayerDto dto, PlayerData playerData)
    {
        int i = 0;
        // Arrays are sized from the list counts, so an empty list yields an empty array, never
        // null.
        dto.cases = new String[playerData.PlayerCases.Count];
        foreach (CaseData data in playerData.PlayerCases)
        {
            dto.cases[i++] = data.Id;
        }
    }

    private static void MapInventories(PlayerDto dto, PlayerData playerData)
    {
        int i = 0;
        dto.inventories = new PlayerInventoryDto[playerData.Inventories.Count];
        foreach (PlayerInventoryData data in playerData.Inventories)
        {
            PlayerInventoryDto inventoryDto = new PlayerInventoryDto();
            // Reads Inventory.Id, so each entry needs its Inventory set.
            inventoryDto.inventoryId = data.Inventory.Id;
            inventoryDto.selected = data.Selected;

            dto.inventories[i++] = inventoryDto;
        }
    }
}
