-- A new row of Image from the fields given (the parent's keys, the BO name, AddRow's fields); gives it back.
INSERT INTO [Image] ([frameId], [imageFile], [associatedFile], [embeddedProfileFile], [thumbnailFile], [wipColorSpace], [InputType], [ColorSpaceName], [ImageSourceTag], [OnRampEnhanceMode], [width], [height], [CCRotation], [Roi])
VALUES (@frameId, @imageFile, @associatedFile, @embeddedProfileFile, @thumbnailFile, @wipColorSpace, @InputType, @ColorSpaceName, @ImageSourceTag, @OnRampEnhanceMode, @width, @height, @CCRotation, @Roi);
SELECT * FROM [Image] WHERE [imageId] = last_insert_rowid();
