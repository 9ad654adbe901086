<!-- Stand-in for the web sites the program names; invented test data. -->
<html><head><title>交通违章</title></head><body>本地测试页：交通违章</body></html>
