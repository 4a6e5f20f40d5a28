// Blank placeholder: a renderer is not rebuilt here.
Shader "Evmera/AndroidAdShader" {}
