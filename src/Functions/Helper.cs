/*
 * Rebinds a prefab's materials that use Custom/StaticRock or Custom/Piece to the shader
 * Shader.Find returns for that name at runtime, and leaves every other shader unchanged.
 */
using UnityEngine;

namespace SimpleElevators.Functions;

public static class Helper
{
    public static void SwapShader(GameObject gameObject)
    {
        // Passing true includes inactive children; sharedMaterials are edited, so every user of
        // those materials sees the change.
        foreach (Renderer renderer in gameObject.GetComponentsInChildren<Renderer>(true))
        {
            if (renderer == null) continue;

            foreach (Material material in renderer.sharedMaterials)
            {
                if (material == null) continue;
                material.shader = material.shader.name switch
                {
                    "Custom/StaticRock" => Shader.Find("Custom/StaticRock"),
                    "Custom/Piece" => Shader.Find("Custom/Piece"),
                    _ => material.shader
                };
            }
        }
    }
}
