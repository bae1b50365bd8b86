// The texture lit by two lightmaps blended by _BlendVal, times _Intensity; while _DoClip is 1 the pixels
// within _CutRadius of the line from the camera to the statue are clipped, so the statue stays in view.
Shader "DiffuseLightMapBlendingCut" {
    Properties {
        _MainTex ("Base (RGB)", 2D) = "white" {}
        _LightMap ("Lightmap", 2D) = "gray" {}
        _LightMap2 ("Second lightmap", 2D) = "gray" {}
        _BlendVal ("Blend", Range(0, 1)) = 0
        _Intensity ("Intensity", Float) = 1
        _CamPos ("Camera position", Vector) = (0, 0, 0, 0)
        _CamToStatueVec ("Camera to statue", Vector) = (0, 0, 1, 0)
        _CamToStatueDistance ("Camera to statue distance", Float) = 0
        _CutRadius ("Cut radius", Float) = 15
        _DoClip ("Clip", Float) = 0
    }
    SubShader {
        Tags { "RenderType" = "Opaque" }
        Pass {
            CGPROGRAM
            #pragma vertex vert
            #pragma fragment frag
            #include "UnityCG.cginc"

            sampler2D _MainTex, _LightMap, _LightMap2;
            float4 _MainTex_ST, _CamPos, _CamToStatueVec;
            float _BlendVal, _Intensity, _CamToStatueDistance, _CutRadius, _DoClip;

            struct v2f {
                float4 pos : SV_POSITION;
                float2 uv : TEXCOORD0;
                float2 uvLight : TEXCOORD1;
                float3 world : TEXCOORD2;
            };

            v2f vert (appdata_full v) {
                v2f o;
                o.pos = UnityObjectToClipPos(v.vertex);
                o.uv = TRANSFORM_TEX(v.texcoord, _MainTex);
                o.uvLight = v.texcoord1.xy;
                o.world = mul(unity_ObjectToWorld, v.vertex).xyz;
                return o;
            }

            fixed4 frag (v2f i) : SV_Target {
                float3 toPixel = i.world - _CamPos.xyz;
                float along = dot(toPixel, _CamToStatueVec.xyz);
                float offLine = length(toPixel - along * _CamToStatueVec.xyz);
                clip(_DoClip > 0.5 && along > 0 && along < _CamToStatueDistance && offLine < _CutRadius ? -1 : 1);
                fixed3 light = lerp(tex2D(_LightMap, i.uvLight).rgb, tex2D(_LightMap2, i.uvLight).rgb, _BlendVal);
                fixed4 c = tex2D(_MainTex, i.uv);
                c.rgb *= light * _Intensity;
                return c;
            }
            ENDCG
        }
    }
}
