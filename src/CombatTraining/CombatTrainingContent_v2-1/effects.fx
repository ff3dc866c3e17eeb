// The screen saver's effects: textured quads (the galaxy backdrop), point sprites (the stars) and
// vertex-coloured triangles (the dimension axes).

float4x4 xWorld;
float4x4 xView;
float4x4 xProjection;
Texture xTexture;

sampler TextureSampler = sampler_state
{
    texture = <xTexture>;
    magfilter = LINEAR;
    minfilter = LINEAR;
    mipfilter = LINEAR;
    AddressU = clamp;
    AddressV = clamp;
};

float4x4 WorldViewProjection()
{
    return mul(mul(xWorld, xView), xProjection);
}

// Textured

struct TexturedVertexToPixel
{
    float4 Position : POSITION;
    float2 TextureCoordinate : TEXCOORD0;
};

TexturedVertexToPixel TexturedVS(float4 position : POSITION, float2 textureCoordinate : TEXCOORD0)
{
    TexturedVertexToPixel output;
    output.Position = mul(position, WorldViewProjection());
    output.TextureCoordinate = textureCoordinate;
    return output;
}

float4 TexturedPS(TexturedVertexToPixel input) : COLOR0
{
    return tex2D(TextureSampler, input.TextureCoordinate);
}

technique Textured
{
    pass Pass0
    {
        VertexShader = compile vs_2_0 TexturedVS();
        PixelShader = compile ps_2_0 TexturedPS();
    }
}

// Point

struct PointVertexToPixel
{
    float4 Position : POSITION;
    float4 Color : COLOR0;
    float Size : PSIZE;
};

PointVertexToPixel PointVS(float4 position : POSITION, float4 color : COLOR0, float size : PSIZE)
{
    PointVertexToPixel output;
    output.Position = mul(position, WorldViewProjection());
    output.Color = color;
    output.Size = size;
    return output;
}

float4 PointPS(float4 color : COLOR0) : COLOR0
{
    return color;
}

technique Point
{
    pass Pass0
    {
        VertexShader = compile vs_2_0 PointVS();
        PixelShader = compile ps_2_0 PointPS();
    }
}

// Colored

struct ColoredVertexToPixel
{
    float4 Position : POSITION;
    float4 Color : COLOR0;
};

ColoredVertexToPixel ColoredVS(float4 position : POSITION, float4 color : COLOR0)
{
    ColoredVertexToPixel output;
    output.Position = mul(position, WorldViewProjection());
    output.Color = color;
    return output;
}

float4 ColoredPS(ColoredVertexToPixel input) : COLOR0
{
    return input.Color;
}

technique Colored
{
    pass Pass0
    {
        VertexShader = compile vs_2_0 ColoredVS();
        PixelShader = compile ps_2_0 ColoredPS();
    }
}
