<!-- Stand-in for the web sites the program names; invented test data. -->
<html><head><title>成语解释</title></head><body>本地测试页：成语解释</body></html>
