-- A new row of ImageSource from the fields given (the parent's keys, the BO name, AddRow's fields); gives it back.
INSERT INTO [ImageSource] ([orderId], [factoryId], [CaptureComplete], [inputDevice], [inputFormat], [imagesOnMedia], [captureTime], [captureDeviceManufacturer], [captureDeviceModel], [inputTypeManufacturer], [inputTypeModel], [originalFileName], [fileName])
VALUES (@orderId, @factoryId, @CaptureComplete, @inputDevice, @inputFormat, @imagesOnMedia, @captureTime, @captureDeviceManufacturer, @captureDeviceModel, @inputTypeManufacturer, @inputTypeModel, @originalFileName, @fileName);
SELECT * FROM [ImageSource] WHERE [imageSourceId] = last_insert_rowid();
