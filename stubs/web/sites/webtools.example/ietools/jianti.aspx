<!-- Stand-in for the web sites the program names; invented test data. -->
<html><head><title>繁简转换</title></head><body>本地测试页：繁简转换</body></html>
