<!-- Stand-in for the web sites the program names; invented test data. -->
<html><head><title>上网测速</title></head><body>本地测试页：上网测速</body></html>
