<?xml version="1.0" encoding="utf-8"?>
<CTSFile Label="GC5x7FoldedBirthday" Title="Happy Birthday">
  <Canvas Label="Card" Width="10" Height="7" UnitOfMeasure="I" PixelsPerUnit="300" PixelValueUnit="255" FillColor="1,1,1">
    <Layer Label="Photo1" XOffset="5.5" YOffset="0.5" Width="4" Height="6">
      <Image Label="Image1">
        <ImageSource Label="UserImage1" />
      </Image>
    </Layer>
  </Canvas>
</CTSFile>
