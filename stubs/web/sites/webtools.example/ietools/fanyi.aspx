<!-- Stand-in for the web sites the program names; invented test data. -->
<html><head><title>在线翻译</title></head><body>本地测试页：在线翻译</body></html>
